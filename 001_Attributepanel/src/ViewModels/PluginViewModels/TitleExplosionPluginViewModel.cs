/*
 * A view model that mirrors six integer settings of an explosion title plugin at the current
 * keyframe, in both directions. LoadPluginData reads each value as a string from the plugin's UI
 * description and converts it to an int. Each property setter writes a changed value back with
 * SetPluginDataByUIDescription at Keyframe and raises TitlePluginChangedEvent for Explosion.
 * Keyframe comes from the constructor's PluginData and from preview status changes, which reload
 * the values only when playback is stopped. The constructor sets Keyframe before Title3DPlugin
 * because assigning the plugin triggers the load at the current keyframe.
 */
using System;
using System.Windows;
using Title3DAdapter;
using Api;
using Api.AttributesData;

namespace Attributepanel.ViewModels.PluginViewModels
{
 /// <summary>
 /// 外力破壊のタイトルプラグインアトリビュート
 /// </summary>
 public class TitleExplosionPluginViewModel
  : ObservableObject,
  ITitleExplosionPluginViewModel
 {
  /// <summary>
  /// タイトルプラグイン
  /// </summary>
  Title3DPlugin _title3DPlugin = null;
  /// <summary>
  /// 動きのタイプ
  /// </summary>
  int _explosionMovementTypeSelectIndex = 0;
  /// <summary>
  /// 崩れ度のタイプ
  /// </summary>
  int _explosionCollapseTypeSelectIndex = 0;
  /// <summary>
  /// 動作連動のタイプ
  /// </summary>
  int _explosionActionSequenceSelectIndex = 0;
  /// <summary>
  /// 程度の
  /// </summary>
  int _explosionLeveValue = 0;
  /// <summary>
  /// 回転
  /// </summary>
  int _explosionRotateValue = 0;
  /// <summary>
  /// ばらつき
  /// </summary>
  int _explosionVariationValue = 0;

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
    // Values are reloaded only when a different plugin instance is assigned; assigning null leaves
    // the fields holding the previous plugin's values, since LoadPluginData does nothing without a
    // plugin.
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
    // Negative positions are clamped to zero, so -0.5 becomes 0; a NaN position leaves Keyframe
    // unchanged.
    Keyframe = (double)(e.Position < 0 ? 0 : e.Position);
   }

   // Values are reloaded only when playback is stopped, so the panel shows the settings at the new
   // keyframe without reading the plugin on every tick during play.
   if (!e.IsPlay)
   {
    LoadPluginData();
   }
  }

  /// <summary>
  /// pluginData must not be null; both fields are read from it directly.
  /// </summary>
  public TitleExplosionPluginViewModel(PluginData pluginData)
  {
   Keyframe = pluginData.keyframe;
   Title3DPlugin = pluginData.title3DPlugin;
  }

  /// <summary>
  /// Raised after each property write that changes a value, with action Changed and type Explosion;
  /// reloads from the plugin never raise it.
  /// </summary>
  public event EventHandler<TitlePluginChangedEventArgs> TitlePluginChangedEvent;

  /// <summary>
  /// 外力移動タイプのインデックス
  /// </summary>
  public int ExplosionMovementTypeSelectIndex
  {
   get { return _explosionMovementTypeSelectIndex; }
   set
   {
    // Assigning the current value does nothing: there is no notification, no plugin write and no
    // event.
    if (_explosionMovementTypeSelectIndex != value)
    {
     _explosionMovementTypeSelectIndex = value;
     Notify("ExplosionMovementTypeSelectIndex");
     // Requires a non-null Title3DPlugin. The field and the UI notification are updated before
     // this write, so if the write throws, the UI already shows the new value.
     Title3DPlugin.SetPluginDataByUIDescription("Movement Type", Convert.ToString(_explosionMovementTypeSelectIndex), Keyframe);

     if (TitlePluginChangedEvent != null)
     {
      TitlePluginChangedEvent(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Explosion));
     }
    }
   }
  }

  /// <summary>
  /// 崩れ度タイプのインデックス
  /// </summary>
  public int ExplosionCollapseTypeSelectIndex
  {
   get { return _explosionCollapseTypeSelectIndex; }
   set
   {
    if (_explosionCollapseTypeSelectIndex != value)
    {
     _explosionCollapseTypeSelectIndex = value;
     Notify("ExplosionCollapseTypeSelectIndex");
     Title3DPlugin.SetPluginDataByUIDescription("Collapse Type", Convert.ToString(_explosionCollapseTypeSelectIndex), Keyframe);

     if (TitlePluginChangedEvent != null)
     {
      TitlePluginChangedEvent(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Explosion));
     }
    }
   }
  }

  /// <summary>
  /// 動作連動タイプのインデックス
  /// </summary>
  public int ExplosionActionSequenceSelectIndex
  {
   get { return _explosionActionSequenceSelectIndex; }
   set
   {
    if (_explosionActionSequenceSelectIndex != value)
    {
     _explosionActionSequenceSelectIndex = value;
     Notify("ExplosionActionSequenceSelectIndex");
     Title3DPlugin.SetPluginDataByUIDescription("Action Sequence", Convert.ToString(_explosionActionSequenceSelectIndex), Keyframe);

     if (TitlePluginChangedEvent != null)
     {
      TitlePluginChangedEvent(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Explosion));
     }
    }
   }
  }

  /// <summary>
  /// 程度
  /// </summary>
  public int ExplosionLeveValue
  {
   get { return _explosionLeveValue; }
   set
   {
    if (_explosionLeveValue != value)
    {
     _explosionLeveValue = value;
     Notify("ExplosionLeveValue");
     Title3DPlugin.SetPluginDataByUIDescription("Level", Convert.ToString(_explosionLeveValue), Keyframe);

     if (TitlePluginChangedEvent != null)
     {
      TitlePluginChangedEvent(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Explosion));
     }
    }
   }
  }

  /// <summary>
  /// 回転
  /// </summary>
  public int ExplosionRotateValue
  {
   get { return _explosionRotateValue; }
   set
   {
    if (_explosionRotateValue != value)
    {
     _explosionRotateValue = value;
     Notify("ExplosionRotateValue");
     Title3DPlugin.SetPluginDataByUIDescription("Rotate", Convert.ToString(_explosionRotateValue), Keyframe);

     if (TitlePluginChangedEvent != null)
     {
      TitlePluginChangedEvent(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Explosion));
     }
    }
   }
  }

  /// <summary>
  /// ばらつき
  /// </summary>
  public int ExplosionVariationValue
  {
   get { return _explosionVariationValue; }
   set
   {
    if (_explosionVariationValue != value)
    {
     _explosionVariationValue = value;
     Notify("ExplosionVariationValue");
     // The key string must match the one read in LoadPluginData character for character, because
     // reads and writes are paired only by identical keys.
     Title3DPlugin.SetPluginDataByUIDescription("Varation", Convert.ToString(_explosionVariationValue), Keyframe);

     if (TitlePluginChangedEvent != null)
     {
      TitlePluginChangedEvent(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Explosion));
     }
    }
   }
  }

  /// <summary>
  /// プラグインアトリビュートの読み込み
  /// </summary>
  void LoadPluginData()
  {
   //
   // プラグインがある
   //
   if (Title3DPlugin != null)
   {
    //
    // プラグインのUIデータをキーフレームより読み込む
    //
    Title3DPluginUIDataDescription uiDescription = Title3DPlugin.GetUIDataDescription(Keyframe);

    // 動きのタイプ
    string str = uiDescription.GetUIDataDescription("Movement Type");
    // Convert.ToInt32 returns 0 for a null string and throws FormatException for non-numeric text;
    // for example "3" gives index 3.
    _explosionMovementTypeSelectIndex = Convert.ToInt32(str);
    // Fields are set directly rather than through the setters, so a reload updates the UI without
    // writing back to the plugin or raising TitlePluginChangedEvent.
    Notify("ExplosionMovementTypeSelectIndex");

    // 崩れ度のタイプ
    str = uiDescription.GetUIDataDescription("Collapse Type");
    _explosionCollapseTypeSelectIndex = Convert.ToInt32(str);
    Notify("ExplosionCollapseTypeSelectIndex");

    // 動作連動
    str = uiDescription.GetUIDataDescription("Action Sequence");
    _explosionActionSequenceSelectIndex = Convert.ToInt32(str);
    Notify("ExplosionActionSequenceSelectIndex");

    // 程度
    str = uiDescription.GetUIDataDescription("Level");
    _explosionLeveValue = Convert.ToInt32(str);
    Notify("ExplosionLeveValue");

    // 回転
    str = uiDescription.GetUIDataDescription("Rotate");
    _explosionRotateValue = Convert.ToInt32(str);
    Notify("ExplosionRotateValue");

    // ばらつき
    str = uiDescription.GetUIDataDescription("Varation");
    _explosionVariationValue = Convert.ToInt32(str);
    Notify("ExplosionVariationValue");
   }
  }
 }
}
