/*
 * A view model for a motion path title plugin that only tracks the plugin and the keyframe. It
 * follows the same constructor, plugin-assignment and preview-status flow as the other title
 * plugin view models. However, LoadPluginData is empty, so plugin assignment and stopped-preview
 * reloads change nothing except Keyframe. TitlePluginChangedEvent is declared but never raised in
 * this class.
 */
using System;
using System.Windows;
using Title3DAdapter;
using Api;
using Api.AttributesData;

namespace Attributepanel.ViewModels.PluginViewModels
{
 /// <summary>
 /// パス表示のタイトルプラグインアトリビュート
 /// </summary>
 public class TitleMotionPathPluginViewModel
  : ObservableObject,
  ITitleMotionPathPluginViewModel
 {
  /// <summary>
  /// タイトルプラグイン
  /// </summary>
  Title3DPlugin _title3DPlugin = null;

  /// <summary>
  /// キーフレーム
  /// </summary>
  public double Keyframe { get; set; }

  /// <summary>
  /// タイトルプラグイン
  /// </summary>
  public Title3DPlugin Title3DPlugin
  {
   get { return _title3DPlugin; }
   set
   {
    if (_title3DPlugin != value)
    {
     _title3DPlugin = value;
     LoadPluginData();
    }
   }
  }

  /// <summary>
  /// プレビューの時間が変更されたイベントハンドラ
  /// </summary>
  /// <param name="sender">イベント発行者</param>
  /// <param name="e">イベント引数</param>
  public void PreviewPlayerStatusChanged(object sender, PreviewPlayerStatusChangedEventArgs e)
  {
   // Ignores notifications that this view model raised itself.
   if (sender == this)
   {
    return;
   }

   if (!double.IsNaN(e.Position))
   {
    // Negative positions are clamped to 0; a NaN position keeps the previous keyframe.
    Keyframe = (double)(e.Position < 0 ? 0 : e.Position);
   }

   if (!e.IsPlay)
   {
    LoadPluginData();
   }
  }

  public TitleMotionPathPluginViewModel(PluginData pluginData)
  {
   Keyframe = pluginData.keyframe;
   // Keyframe is set before the plugin, which is the order a load triggered by the assignment
   // would need.
   Title3DPlugin = pluginData.title3DPlugin;
  }

  /// <summary>
  /// パス表示のタイトルプラグインが修正された
  /// </summary>
  public event EventHandler<TitlePluginChangedEventArgs> TitlePluginChangedEvent;

  /// <summary>
  /// プラグインアトリビュートの読み込み
  /// </summary>
  void LoadPluginData()
  {
  }
 }
}
