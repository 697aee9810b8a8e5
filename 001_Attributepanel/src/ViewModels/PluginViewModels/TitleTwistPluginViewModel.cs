/*
 * A view model that mirrors four integer settings of a twist title plugin at the current keyframe
 * and derives whether the level setting is visible. LoadPluginData reads the values from the
 * plugin's UI description into the fields. Each setter writes a changed value back at Keyframe and
 * raises TitlePluginChangedEvent for Twist. The type index drives IsLevelVisible on both paths,
 * and only types 3 and 4 make it visible. Keyframe follows the constructor's PluginData and
 * preview status changes, with reloads only while playback is stopped.
 */
using System;
using System.Windows;
using Title3DAdapter;
using Api;
using Api.AttributesData;

namespace Attributepanel.ViewModels.PluginViewModels
{
 /// <summary>
 /// 曲げ、ねじりのタイトルプラグインアトリビュート
 /// </summary>
 public class TitleTwistPluginViewModel
  : ObservableObject,
  ITitleTwistPluginViewModel
 {
  /// <summary>
  /// タイトルプラグイン
  /// </summary>
  Title3DPlugin _title3DPlugin = null;
  /// <summary>
  /// ねじりタイプ
  /// </summary>
  int _twistTypeSelectIndex = 0;
  /// <summary>
  /// 軸
  /// </summary>
  int _twistAxisSelectIndex = 0;
  /// <summary>
  /// 曲げ角
  /// </summary>
  int _twistSkewAngleValue = 0;
  /// <summary>
  /// ゆがみ
  /// </summary>
  int _twistLeveValue = 0;
  /// <summary>
  /// ゆがみ表示
  /// </summary>
  bool _isLevelVisible = false;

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
    // Only a different plugin instance triggers a reload; null skips loading and keeps the old
    // values.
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
    // Negative positions are clamped to 0, for example -2 becomes 0; NaN leaves Keyframe
    // unchanged.
    Keyframe = (double)(e.Position < 0 ? 0 : e.Position);
   }

   if (!e.IsPlay)
   {
    LoadPluginData();
   }
  }

  /// <summary>
  /// pluginData must not be null, and Keyframe is set first so that the load triggered by assigning
  /// the plugin reads at that keyframe.
  /// </summary>
  public TitleTwistPluginViewModel(PluginData pluginData)
  {
   Keyframe = pluginData.keyframe;
   Title3DPlugin = pluginData.title3DPlugin;
  }

  /// <summary>
  /// Raised after each value-changing setter write with action Changed and type Twist, but not by
  /// reloads or by IsLevelVisible.
  /// </summary>
  public event EventHandler<TitlePluginChangedEventArgs> TitlePluginChangedEvent;

  /// <summary>
  /// ねじりタイプ
  /// </summary>
  public int TwistTypeSelectIndex
  {
   get { return _twistTypeSelectIndex; }
   set
   {
    if (_twistTypeSelectIndex != value)
    {
     _twistTypeSelectIndex = value;
     Notify("TwistTypeSelectIndex");

     // ひしゃげ・ひねりのみ可
     if (_twistTypeSelectIndex == 3 || _twistTypeSelectIndex == 4)
     {
      // Example: type 4 makes the level visible and type 2 hides it; IsLevelVisible notifies only
      // when the flag actually flips.
      IsLevelVisible = true;
     }
     else
     {
      IsLevelVisible = false;
     }
     // Requires a non-null Title3DPlugin, as does every setter here; visibility is already updated
     // before this write runs.
     Title3DPlugin.SetPluginDataByUIDescription("Type", Convert.ToString(_twistTypeSelectIndex), Keyframe);

     if (TitlePluginChangedEvent != null)
     {
      TitlePluginChangedEvent(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Twist));
     }
    }
   }
  }

  /// <summary>
  /// 軸
  /// </summary>
  public int TwistAxisSelectIndex
  {
   get { return _twistAxisSelectIndex; }
   set
   {
    if (_twistAxisSelectIndex != value)
    {
     _twistAxisSelectIndex = value;
     Notify("TwistAxisSelectIndex");
     Title3DPlugin.SetPluginDataByUIDescription("Axis", Convert.ToString(_twistAxisSelectIndex), Keyframe);

     if (TitlePluginChangedEvent != null)
     {
      TitlePluginChangedEvent(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Twist));
     }
    }
   }
  }

  /// <summary>
  /// 曲げ角
  /// </summary>
  public int TwistSkewAngleValue
  {
   get { return _twistSkewAngleValue; }
   set
   {
    if (_twistSkewAngleValue != value)
    {
     _twistSkewAngleValue = value;
     Notify("TwistSkewAngleValue");
     Title3DPlugin.SetPluginDataByUIDescription("Skew Angle", Convert.ToString(_twistSkewAngleValue), Keyframe);

     if (TitlePluginChangedEvent != null)
     {
      TitlePluginChangedEvent(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Twist));
     }
    }
   }
  }

  /// <summary>
  /// ゆがみ
  /// </summary>
  public int TwistLeveValue
  {
   get { return _twistLeveValue; }
   set
   {
    if (_twistLeveValue != value)
    {
     _twistLeveValue = value;
     Notify("TwistLeveValue");
     // The level is written whatever IsLevelVisible is; visibility only affects what the panel
     // shows.
     Title3DPlugin.SetPluginDataByUIDescription("Level", Convert.ToString(_twistLeveValue), Keyframe);

     if (TitlePluginChangedEvent != null)
     {
      TitlePluginChangedEvent(this, new TitlePluginChangedEventArgs(TitlePluginTypeChangedAction.Changed, TitlePluginType.Twist));
     }
    }
   }
  }

  /// <summary>
  /// ゆがみ表示
  /// </summary>
  public bool IsLevelVisible
  {
   get { return _isLevelVisible; }
   set
   {
    // Notifies only on a real change, so re-deriving the same visibility during a reload raises
    // nothing.
    if (_isLevelVisible != value)
    {
     _isLevelVisible = value;
     Notify("IsLevelVisible");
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

    // ねじりタイプ
    string str = uiDescription.GetUIDataDescription("Type");
    // Fields are set directly so a reload notifies the UI without writing back to the plugin or
    // raising TitlePluginChangedEvent; Convert.ToInt32 gives 0 for null and throws on non-numeric
    // text.
    _twistTypeSelectIndex = Convert.ToInt32(str);
    Notify("TwistTypeSelectIndex");

    // ひしゃげ・ひねりのみ可
    if (_twistTypeSelectIndex == 3 || _twistTypeSelectIndex == 4)
    {
     // This is the same 3-or-4 rule as in the TwistTypeSelectIndex setter, so the two must change
     // together.
     IsLevelVisible = true;
    }
    else
    {
     IsLevelVisible = false;
    }

    // 軸
    str = uiDescription.GetUIDataDescription("Axis");
    _twistAxisSelectIndex = Convert.ToInt32(str);
    Notify("TwistAxisSelectIndex");

    // ゆがみ
    str = uiDescription.GetUIDataDescription("Level");
    _twistLeveValue = Convert.ToInt32(str);
    Notify("TwistLeveValue");

    // 曲げ角
    str = uiDescription.GetUIDataDescription("Skew Angle");
    _twistSkewAngleValue = Convert.ToInt32(str);
    Notify("TwistSkewAngleValue");
   }
  }
 }
}
