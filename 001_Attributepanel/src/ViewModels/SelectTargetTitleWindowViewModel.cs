/*
 * Collects the workspace's titles into a list of their texts for the user to pick from. It keeps
 * the titles themselves alongside, so the chosen index leads back to a title object. Apply,
 * enabled only once something is chosen, and Cancel raise RequestCloseWindow with a true or false
 * result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Api;
using Attributepanel.WindowServices;
using Title3DAdapter;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// The workspace's titles to choose from; Apply and Cancel close the window.
    /// </summary>
    public class SelectTargetTitleWindowViewModel : ObservableObject, ISelectTargetTitleWindowViewModel, IDialogResultRequest
    {
        /// <summary>
        /// Kept index for index with TitleList, so a list position maps straight to its title.
        /// </summary>
        private readonly List<Title3DTitle> _titles = new List<Title3DTitle>();

        public SelectTargetTitleWindowViewModel(Title3DWorkspace workspace)
        {
            Workspace = workspace;
            TitleList = new ObservableCollection<string>();
            // Objects that are not titles come back null and are skipped. For workspace objects
            // title, graphics, title, both lists hold two entries, and index 1 is the third
            // object.
            for (uint i = 0; i < workspace.GetObjectCount(); i++)
            {
                Title3DTitle title = workspace.GetObject<Title3DTitle>(i);
                if (title != null)
                {
                    _titles.Add(title);
                    TitleList.Add(title.GetText());
                }
            }
            // Apply stays disabled until a title is chosen.
            ApplyCommand = new ModelCommand(o => RequestCloseWindow?.Invoke(this, new RequestCloseWindowEventArgs(true)),
                                            o => TitleSelectedIndex >= 0);
            CancelCommand = new ModelCommand(o => RequestCloseWindow?.Invoke(this, new RequestCloseWindowEventArgs(false)));
        }

        public event EventHandler<RequestCloseWindowEventArgs> RequestCloseWindow;

        public Title3DWorkspace Workspace { get; private set; }

        public ObservableCollection<string> TitleList { get; private set; }

        /// <summary>
        /// Minus one means no choice yet.
        /// </summary>
        public int TitleSelectedIndex { get; set; } = -1;

        /// <summary>
        /// The chosen title, or null.
        /// </summary>
        public Title3DTitle SelectedTitle
        {
            get { return TitleSelectedIndex < 0 ? null : _titles[TitleSelectedIndex]; }
        }

        public ICommand ApplyCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }
    }
}
