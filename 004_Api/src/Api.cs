using System.Windows.Input;
using Title3DAdapter;
using System;
using Api.AttributesData;
using System.Collections.ObjectModel;
using System.Windows.Controls;
namespace Api
{
    #region 工程预览操作面板ViewModel接口
    /// <summary>
    /// 工程预览操作面板ViewModel接口
    /// </summary>
    public interface IPreviewPlayerViewModel
    {
        /// <summary>
        /// Document Model
        /// </summary>
        IDocument Document { get; }
        /// <summary>
        /// Slider Position
        /// </summary>
        double Position { get; set; }
        /// <summary>
        /// 场景线框渲染
        /// </summary>
        bool IsWireframeRendering { get; }
        /// <summary>
        /// 显示Actor开关
        /// </summary>
        bool IsShow { get; }
        /// <summary>
        /// 放大和缩小
        /// </summary>
        double ZoomLevel { get; }
        /// <summary>
        /// 循环模式
        /// </summary>
        bool IsLoopMode { get; }
        /// <summary>
        /// 调亮场景Ambience亮度
        /// </summary>
        ICommand LightenAmbienceCommand { get; }
        /// <summary>
        /// 调暗场景Ambience亮度
        /// </summary>
        ICommand DarkenAmbienceCommand { get; }
        /// <summary>
        /// 材质的输出质量
        /// </summary>
        ICommand PreviousOutputQualityCommand { get; }
        /// <summary>
        /// 回到开始
        /// </summary>
        ICommand RewindCommand { get; }
        /// <summary>
        /// 跳转到上一个关键帧
        /// </summary>
        ICommand PreviousCommand { get; }
        /// <summary>
        /// 播放/暂停
        /// </summary>
        ICommand PlayPauseCommand { get; }
        /// <summary>
        /// 跳转到下一个关键帧
        /// </summary>
        ICommand NextCommand { get; }
        /// <summary>
        /// 滑块定位到时间线末尾
        /// </summary>
        ICommand EndCommand { get; }
        /// <summary>
        /// Title操作响应（双击鼠标）
        /// </summary>
        ICommand MouseDoubleClickCommand { get; }
        /// <summary>
        /// 放大
        /// </summary>
        ICommand MouseWheelDownCommand { get; }
        /// <summary>
        /// 缩小
        /// </summary>
        ICommand MouseWheelUpCommand { get; }
        /// <summary>
        /// 执行Render
        /// </summary>
        /// <param name="surface">Windows句柄</param>
        /// <param name="isNewSurface">是否为新的Surface</param>
        void DoRender(IntPtr surface, bool isNewSurface);
        /// <summary>
        /// 设置背景图像
        /// </summary>
        /// <param name="image">背景image</param>
        void DoRenderBg(Image image);
        /// <summary>
        /// 处理拖动操作
        /// </summary>
        /// <param name="e">发送的参数</param>
        void DealDrag(PreviewPlayerDragEventArgs e);
        /// <summary>
        ///  处理拾取操作
        /// </summary>
        /// <param name="e">发送的参数</param>
        bool DealPick(PreviewPlayerPickerEventArgs e);
        /// <summary>
        /// Timeline区域显示操作方式
        /// </summary>
        DragType DragType { get; set; }
        /// <summary>
        /// 播放/暂停的Command
        /// </summary>
        System.Windows.Input.RoutedCommand PlayPauseRoutedCommand { get; }
        /// <summary>
        /// 播放/暂停的功能实现
        /// </summary>
        /// <param name="sender">发送的操作窗体</param>
        /// <param name="e">发送的参数</param>
        void PlayPauseCanExecuteRoutedEventHandler(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e);
        /// <summary>
        /// 播放/暂停的功能实现
        /// </summary>
        /// <param name="sender">发送的操作窗体</param>
        /// <param name="e">发送的参数</param>
        void PlayPauseExecuteRoutedEventHandler(object sender, System.Windows.Input.ExecutedRoutedEventArgs e);
        /// <summary>
        /// 取当前滑块的位置信息
        /// </summary>
        /// <param name="currentPosValue">返回的滑块位置信息</param>
        /// <returns>成功/失败</returns>
        bool GetCurrentPosValue(ref DoubleThreeValue currentPosValue);
    }
    #endregion
    #region 3D Title时间线操作面板ViewModel接口
    /// <summary>
    /// 3D Title时间线操作面板ViewModel接口
    /// </summary>
    public interface ITimelineViewModel
    {
        /// <summary>
        /// Document Model
        /// </summary>
        IDocument Document { get; }
        /// <summary>
        /// Title Text一览
        /// </summary>
        ObservableCollection<ITitle3DTitleTextModel> Title3DTitleTextes { get; }
        /// <summary>
        /// KeyFrameAttribute一览
        /// </summary>
        ObservableCollection<ITitle3DTitleKeyFrameAttribute> KeyFrameAttributes { get; }
        /// <summary>
        /// 当前选中标题属性
        /// </summary>
        ITitle3DRenderTargetAttribute CurrentTitle3DTitleAttribute { get; }
        /// <summary>
        /// 是否有标题
        /// </summary>
        bool IsEmptyTitle { get; }
        /// <summary>
        /// 标题或图形是否为空
        /// </summary>
        bool IsEmptyTitleOrGraphics { get; }
        /// <summary>
        /// 无旋转图形对象是否为空
        /// </summary>
        bool IsEmptyLatheObject { get; }
        /// <summary>
        /// 立方体是否为空
        /// </summary>
        bool IsEmptyCube { get; }
        /// <summary>
        /// 是否为圆锥
        /// </summary>
        bool IsEmptyCone { get; }
        /// <summary>
        /// 是否为圆柱
        /// </summary>
        bool IsEmptyCylinder { get; }
        /// <summary>
        /// 是否为无底圆锥
        /// </summary>
        bool IsEmptyPyramid { get; }
        /// <summary>
        /// 球体是否为空
        /// </summary>
        bool IsEmptySphere { get; }
        /// <summary>
        /// 圆环是否为空
        /// </summary>
        bool IsEmptyTorus { get; }
        /// <summary>
        /// 截面圆锥是否为空
        /// </summary>
        bool IsEmptyFrustum { get; }
        /// <summary>
        /// 单独的圆锥是否为空
        /// </summary>
        bool IsEmptySingleCone { get; }
        /// <summary>
        /// 异形体是否为空
        /// </summary>
        bool IsEmptyMeta { get; }
        /// <summary>
        /// 选择的标题序号
        /// </summary>
        int TitleSelectedIndex { get; }
        /// <summary>
        /// TimeLine区域显示操作方式
        /// </summary>
        DragType DragType { get; }
        /// <summary>
        /// 是否跟踪所有Attribute关键帧
        /// </summary>
        bool IsEnableAllAttributesFrames { get; }
        /// <summary>
        /// 选中标题操作类型
        /// </summary>
        int SceneListSelectIndex { get; }
        /// <summary>
        /// TimeLine节点X轴开始时间
        /// </summary>
        double VisibleStartTime { get; }
        /// <summary>
        /// TimeLine节点显示长度
        /// </summary>
        double VisibleTimespan { get; }
        /// <summary>
        /// TimeLine节点显示长度
        /// </summary>
        double FrameLength { get; }
        /// <summary>
        /// Document时间轴长度最大值显示
        /// </summary>
        double MaxValue { get; }
        /// <summary>
        /// Document时间轴长度当前值显示
        /// </summary>
        double Duration { get; }
        /// <summary>
        /// Document时间轴当前进度
        /// </summary>
        double Position { get; }
        /// <summary>
        /// Transform当前点X轴的值
        /// </summary>
        double XValue { get; }
        /// <summary>
        /// Transform当前点Y轴的值
        /// </summary>
        double YValue { get; }
        /// <summary>
        /// Transform当前点Z轴的值
        /// </summary>
        double ZValue { get; }
        /// <summary>
        /// 自动关键帧开关
        /// </summary>
        bool IsAutoState { get; }
        /// <summary>
        /// 判断是否是Duration调节
        /// </summary>
        bool IsRangeBorderClick { get; set; }
        /// <summary>
        /// 选中graphics的填充颜色面类型
        /// </summary>
        ICommand SelectColorFaceTypeCommand { get; }
        /// <summary>
        /// 添加标题
        /// </summary>
        ICommand AddNew3DTitleCommand { get; }
        /// <summary>
        /// 删除标题
        /// </summary>
        ICommand Delete3DTitleCommand { get; }
        /// <summary>
        /// 添加图形
        /// </summary>
        ICommand AddGraphicCommand { get; }
        /// <summary>
        /// 添加无旋转物体
        /// </summary>
        ICommand AddLatheCommand { get; }
        /// <summary>
        /// TimeLine区域显示操作方式
        /// </summary>
        ICommand DragTypeCommand { get; }
        /// <summary>
        /// 开关关键帧
        /// </summary>
        ICommand TurnOnOffKeyframesCommand { get; }
        /// <summary>
        ///  跳转到上一个关键帧
        /// </summary>
        ICommand JumpToPreviousKeyframesCommand { get; }
        /// <summary>
        /// 添加/删除关键帧
        /// </summary>
        ICommand AddDeleteKeyframesCommand { get; }
        /// <summary>
        /// 跳转到下一个关键帧
        /// </summary>
        ICommand JumpToNextKeyframesCommand { get; }
        /// <summary>
        /// 删除关键帧
        /// </summary>
        ICommand DeleteKeyframeCommand { get; }
        /// <summary>
        /// 复制当前选中节点处属性的关键帧
        /// </summary>
        ICommand CopyKeyframeCommand { get; }
        /// <summary>
        /// 将复制的关键帧粘贴到当前选中节点处
        /// </summary>
        ICommand PasteKeyframeCommand { get; }
        /// <summary>
        /// 重置Transform参数
        /// </summary>
        ICommand ResetTransformCommand { get; }
        /// <summary>
        /// Document时间轴长度调节
        /// </summary>
        ICommand TimelineRangeClickCommand { get; }
        /// <summary>
        /// 定义移动的属性Command
        /// </summary>
        System.Windows.Input.RoutedCommand MoveCommand { get; }
        /// <summary>
        /// 定义旋转的属性Command
        /// </summary>
        System.Windows.Input.RoutedCommand RotateCommand { get; }
        /// <summary>
        /// 定义缩放的属性Command
        /// </summary>
        System.Windows.Input.RoutedCommand ResizeCommand { get; }
        /// <summary>
        /// 定义重置的属性Command
        /// </summary>
        System.Windows.Input.RoutedCommand ResetCommand { get; }
        /// <summary>
        /// 复制关键帧的Command
        /// </summary>
        System.Windows.Input.RoutedCommand CopyKeyframeRoutedCommand { get; }
        /// <summary>
        /// 粘贴关键帧的Command
        /// </summary>
        System.Windows.Input.RoutedCommand PasteKeyframeRoutedCommand { get; }
        /// <summary>
        ///  控制移动、旋转、缩放、重置等命令按钮的doCan
        /// </summary>
        /// <param name="sender">发送的操作窗体</param>
        /// <param name="e">发送的参数</param>
        void KeyCanExecuteRoutedEventHandler(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e);
        /// <summary>
        /// 移动的实现
        /// </summary>
        /// <param name="sender">发送的操作窗体</param>
        /// <param name="e">发送的参数</param>
        void MoveExecuteRoutedEventHandler(object sender, System.Windows.Input.ExecutedRoutedEventArgs e);
        /// <summary>
        /// 旋转的实现
        /// </summary>
        /// <param name="sender">发送的操作窗体</param>
        /// <param name="e">发送的参数</param>
        void RotateExecuteRoutedEventHandler(object sender, System.Windows.Input.ExecutedRoutedEventArgs e);
        /// <summary>
        /// 缩放的实现
        /// </summary>
        /// <param name="sender">发送的操作窗体</param>
        /// <param name="e">发送的参数</param>
        void ResizeExecuteRoutedEventHandler(object sender, System.Windows.Input.ExecutedRoutedEventArgs e);
        /// <summary>
        /// 重置的实现
        /// </summary>
        /// <param name="sender">发送的操作窗体</param>
        /// <param name="e">发送的参数</param>
        void ResetExecuteRoutedEventHandler(object sender, System.Windows.Input.ExecutedRoutedEventArgs e);
        /// <summary>
        /// 复制关键帧的实现
        /// </summary>
        /// <param name="sender">发送的操作窗体</param>
        /// <param name="e">发送的参数</param>
        void CopyExecuteRoutedEventHandler(object sender, System.Windows.Input.ExecutedRoutedEventArgs e);
        /// <summary>
        /// 粘贴关键帧（Do Can）
        /// </summary>
        /// <param name="sender">发送的操作窗体</param>
        /// <param name="e">发送的参数</param>
        void PasteCanExecuteRoutedEventHandler(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e);
        /// <summary>
        ///  粘贴关键帧的实现
        /// </summary>
        /// <param name="sender">发送的操作窗体</param>
        /// <param name="e">发送的参数</param>
        void PasteExecuteRoutedEventHandler(object sender, System.Windows.Input.ExecutedRoutedEventArgs e);
        /// <summary>
        /// 取当前滑块的位置信息
        /// </summary>
        /// <param name="currentPosValue">返回的滑块位置信息</param>
        /// <returns>成功/失败</returns>
        bool GetCurrentPosValue(ref DoubleThreeValue currentPosValue);
    }
    #endregion
    #region 3D Title可执行对象共通属性接口
    /// <summary>
    /// 3D Title可执行对象共通属性接口
    /// </summary>
    public interface ITitleFrameProperty
    {
        /// <summary>
        /// 关键帧位置
        /// </summary>
        double KeyFrame { get; }
        /// <summary>
        /// 属性类型
        /// </summary>
        TitleAttributeType TitleAttribute { get; }
    }
    #endregion
    #region ITimelineDragTypeChange 时间轴显示按钮响应事件
    /// <summary>
    /// 时间轴显示按钮响应事件
    /// </summary>
    public interface ITimelineDragTypeChange
    {
        /// <summary>
        /// 时间轴显示按钮方法
        /// </summary>
        /// <param name="sender">发送郃publish 对象</param>
        /// <param name="e">参数</param>
        void TimelineDragTypeChange(object sender, TimelineDragTypeArgs e);
    }
    /// <summary>
    /// 时间轴显示按钮响应事件
    /// </summary>
    public interface ITimelineDragTypeChangeEvent
    {
        /// <summary>
        /// 时间轴显示按钮响应事件
        /// </summary>
        event EventHandler<TimelineDragTypeArgs> TimelineDragTypeChangeEvent;
    }
    #endregion
    #region ITitleAttributeChanged Title属性改变响应事件
    /// <summary>
    /// Title属性改变响应事件
    /// </summary>
    public interface ITitleAttributeChanged
    {
        /// <summary>
        /// Title属性改变方法
        /// </summary>
        /// <param name="sender">发送郃publish 对象</param>
        /// <param name="e">参数</param>
        void TitleAttributeChanged(object sender, TitleAttributeChangedEventArgs e);
    }
    /// <summary>
    /// Title属性改变响应事件
    /// </summary>
    public interface ITitleAttributeChangedEvent
    {
        /// <summary>
        ///  Title属性改变响应事件
        /// </summary>
        event EventHandler<TitleAttributeChangedEventArgs> TitleAttributeChangedEvent;
    }
    #endregion
    #region ITitlesKeyFrameTimeChanged 3D Title时间属性改变响应事件
    /// <summary>
    /// 3D Title时间属性改变响应事件
    /// </summary>
    public interface ITitlesKeyFrameTimeChanged
    {
        /// <summary>
        /// 3D Title时间属性改变响应事件
        /// </summary>
        event EventHandler<TitlesKeyFrameTimeChangedEventArgs> TitlesKeyFrameTimeChanged;
    }
    #endregion
    #region ITitleColorFaceTypeChanged Graphics的ColorFace类型改变响应事件
    /// <summary>
    /// ColorFace类型改变响应事件
    /// </summary>
    public interface ITitleColorFaceTypeChanged
    {
        /// <summary>
        /// Graphics的ColorFace类型改变方法
        /// </summary>
        /// <param name="sender">发送郃publish 对象</param>
        /// <param name="e">参数</param>
        void TitleColorFaceTypeChanged(object sender, TitleColorFaceTypeChangedEventArgs e);
    }
    /// <summary>
    /// ColorFace类型改变响应事件
    /// </summary>
    public interface ITitleColorFaceTypeChangedEvent
    {
        /// <summary>
        /// Graphics的ColorFace类型改变响应事件
        /// </summary>
        event EventHandler<TitleColorFaceTypeChangedEventArgs> TitleColorFaceTypeChangedEvent;
    }
    #endregion
    #region ITitle3DTitleChanged 3DTitle发生改变响应事件
    /// <summary>
    /// 3DTitle发生改变响应事件
    /// </summary>
    public interface ITitle3DTitleChanged
    {
        /// <summary>
        /// 3DTitle发生改变响应方法
        /// </summary>
        /// <param name="sender">发送郃publish 对象</param>
        /// <param name="e">参数</param>
        void Title3DTitleChanged(object sender, Title3DTitleChangedEventArgs e);
    }
    /// <summary>
    /// 3DTitle发生改变响应事件
    /// </summary>
    public interface ITitle3DTitleChangedEvent
    {
        /// <summary>
        /// 3DTitle发生改变响应事件
        /// </summary>
        event EventHandler<Title3DTitleChangedEventArgs> Title3DTitleChangedEvent;
    }
    #endregion
    #region 3D Title 插件发生改变响应事件
    /// <summary>
    /// 3D Title 插件发生改变响应事件
    /// </summary>
    public interface ITitlePluginChanged
    {
        /// <summary>
        /// 3D Title 插件发生改变响应事件
        /// </summary>
        /// <param name="sender">发送郃publish 对象</param>
        /// <param name="e">参数</param>
        void TitlePluginChanged(object sender, TitlePluginChangedEventArgs e);
    }
    /// <summary>
    /// 3D Title 插件发生改变响应事件
    /// </summary>
    public interface ITitlePluginChangedEvent
    {
        /// <summary>
        /// 3D Title 插件发生改变响应事件
        /// </summary>
        event EventHandler<TitlePluginChangedEventArgs> TitlePluginChangedEvent;
    }
    #endregion
}
namespace Api.AttributesData
{
    #region 数据实体接口
    #region ITitle3DTitleTextModel 数据实体接口
    /// <summary>
    /// Text参数数据模型接口
    /// </summary>
    public interface ITitle3DTitleTextModel : ITitle3DTitleBaseModel
    {
        /// <summary>
        /// 标题文本
        /// </summary>
        string Text { get; set; }
        /// <summary>
        /// 文本排列
        /// </summary>
        TextAlignTypes TextAlignTypes { get; }
        /// <summary>
        /// 是否加粗
        /// </summary>
        bool IsBold { get; }
        /// <summary>
        /// 字体名称
        /// </summary>
        string FontFamily { get; }
        /// <summary>
        /// 字体大小
        /// </summary>
        double FontSize { get; }
        /// <summary>
        /// 是否斜体
        /// </summary>
        bool IsItalic { get; }
        /// <summary>
        /// 是否加下划线
        /// </summary>
        bool IsUnderline { get; }
    }
    #endregion
    #region ITitle3DRenderTargetAttribute  3D Title实体接口
    /// <summary>
    /// 3D Title实体接口
    /// </summary>
    public interface ITitle3DRenderTargetAttribute
    {
        /// <summary>
        /// Title3DRenderTarget
        /// </summary>
        Title3DRenderTarget Title3DRenderTarget { get; }
        /// <summary>
        /// 是否需要启用当前Title的所有KeyFrameAttributes属性
        /// </summary>
        bool IsEnableAllAttributesFrames { get; set; }
        /// <summary>
        /// 当前Title所有KeyFrameAttributes属性一览
        /// </summary>
        ObservableCollection<ITitle3DTitleKeyFrameAttribute> KeyFrameAttributes { get; }
    }
    #endregion
    #region ITitle3DTitleKeyFrameAttribute 属性数据模型通用接口
    /// <summary>
    /// 属性数据模型通用接口
    /// </summary>
    public interface ITitle3DTitleKeyFrameAttribute
    {
        /// <summary>
        /// 属性是否可操作
        /// </summary>
        bool DisplayEnable { get; }
        /// <summary>
        /// 属性是否支持关键帧
        /// </summary>
        bool IsSupportKeyframe { get; }
        /// <summary>
        /// 属性是否全选
        /// </summary>
        bool IsEnableAllFrames { get; set; }
        /// <summary>
        /// 属性名
        /// </summary>
        string AttributeName { get; }
        /// <summary>
        /// 显示属性名
        /// </summary>
        string AddDeleteKeyframeToolTip { get; }
        /// <summary>
        /// 当前操作的关键帧的index
        /// </summary>
        int KeyframeSelectedIndex { get; }
        /// <summary>
        /// 属性上关键帧状态
        /// </summary>
        int IsOnKeyframe { get; set; }
        /// <summary>
        /// 所有关键帧一览
        /// </summary>
        ObservableCollection<IKeyframeValue> KeyframeList { get; }
        /// <summary>
        /// 添加关键帧操作
        /// </summary>
        /// <param name="time">关键帧位置</param>
        /// <param name="value">关键帧值</param>
        /// <param name="duration">关键帧区间最大值</param>
        void AddKeyframe(double time, object value, double duration);
        /// <summary>
        /// 关键帧数据重新设置操作
        /// </summary>
        /// <param name="duration">关键帧区间最大值</param>
        void UpdateKeyframe(double duration);
        /// <summary>
        /// 已经设定的属性的值的变化继而发生改变操作
        /// </summary>
        /// <param name="time">当前TimeLine的位置</param>
        object Interpolate(double time);
    }
    #endregion
    #region ITitle3DTitleBaseModel 数据实体基础接口
    /// <summary>
    /// 数据实体基础接口
    /// </summary>
    public interface ITitle3DTitleBaseModel
    {
        /// <summary>
        /// 关键帧值
        /// </summary>
        double KeyFrame { get; }
    }
    #endregion
    #region AnimateDouble3ValueModel
    /// <summary>
    /// AnimateDouble3ValueModel
    /// </summary>
    public interface IAnimateDouble3ValueModel : ITitle3DTitleBaseModel
    {
        /// <summary>
        /// 3差值结构struct
        /// </summary>
        AnimateDouble3Value Double3Value { get; }
        /// <summary>
        /// 第1个值
        /// </summary>
        double FirstValue { get; }
        /// <summary>
        /// 第2个值
        /// </summary>
        double SecondValue { get; }
        /// <summary>
        /// 第3个值
        /// </summary>
        double ThirdValue { get; }
    }
    #endregion
    #endregion
    #region 自建结构
    #region BevelAttributeData  图形Bevel数据结构
    /// <summary>
    /// 图形Bevel数据结构
    /// </summary>
    public struct BevelAttributeData
    {
        /// <summary>
        /// 图形Bevel模型下拉列表序号
        /// </summary>
        public int BevelModelSelectIndex;
        /// <summary>
        /// 图形Bevel模型Extrusion数据
        /// </summary>
        public int BevelExtrusionValue;
        /// <summary>
        /// 图形Bevel模型Weight数据
        /// </summary>
        public int BevelWeightValue;
        /// <summary>
        /// 图形Bevel模型Border数据
        /// </summary>
        public int BevelBorderValue;
        /// <summary>
        /// 图形Bevel模型Depth数据
        /// </summary>
        public int BevelDepthValue;
        /// <summary>
        /// 图形Bevel模型Precision数据
        /// </summary>
        public int BevelPrecisionValue;
    };
    #endregion
    #region LightAttributeData  图形灯光数据结构
    /// <summary>
    /// 图形ObjectLight数据结构
    /// </summary>
    public struct LightAttributeData
    {
        /// <summary>
        /// LightIsOn进行保存
        /// </summary>
        public bool IsOn;
        /// <summary>
        /// 存储灯光对象的LightColor的RGB数据
        /// </summary>
        public DoubleThreeValue LightColor;
        /// <summary>
        /// 图形灯光对象LightSourceType数据
        /// </summary>
        public LightSourceType LightSourceType;
        /// <summary>
        /// 图形灯光对象Direction值进行保存
        /// </summary>
        public DoubleThreeValue LightDirection;
        /// <summary>
        /// 图形灯光对象Position值进行保存
        /// </summary>
        public DoubleThreeValue LightPosition;
        /// <summary>
        /// 图形灯光对象AttenuationMode值进行保存
        /// </summary>
        public float AttenuationMode;
        /// <summary>
        /// 图形灯光对象LightRange值进行保存
        /// </summary>
        public float LightRange;
        /// <summary>
        /// 图形灯光对象SpotLightAngle值进行保存
        /// </summary>
        public float SpotLightAngle;
        /// <summary>
        /// 存储环境灯光对象的RGB数据
        /// </summary>
        public DoubleThreeValue AmbientLightColor;
    };
    #endregion

    #region LightsData  图形灯光Light数据结构
    /// <summary>
    /// 图形灯光Light数据结构
    /// </summary>
    public struct LightsData
    {
        /// <summary>
        /// 图形灯光Light数据（灯光1个）
        /// </summary>
        public LightAttributeData LightData;
        /// <summary>
        /// 图形灯光Light数据（AmbientLight）
        /// </summary>
        public LightAttributeData AmbientLightData;
    };
    #endregion

    #region CameraAttributeData  图形摄像机数据结构
    /// <summary>
    /// 图形摄像机数据结构
    /// </summary>
    public struct CameraAttributeData
    {
        /// <summary>
        /// 镜头值
        /// </summary>
        public float CameraLenValue;
        /// <summary>
        /// 距离值
        /// </summary>
        public float DistanceValue;
        /// <summary>
        /// X轴向
        /// </summary>
        public float XDirection;
        /// <summary>
        /// Y轴向
        /// </summary>
        public float YDirection;
        /// <summary>
        /// Z轴向
        /// </summary>
        public float ZDirection;
    }
    #endregion
    #region DoubleThreeValue 三个任意值的结构
    /// <summary>
    /// 三个任意值的结构
    /// </summary>
    public struct DoubleThreeValue
    {
        /// <summary>
        /// 1维度的值
        /// </summary>
        public double value1;
        /// <summary>
        /// 2维度的值
        /// </summary>
        public double value2;
        /// <summary>
        /// 3维度的值
        /// </summary>
        public double value3;
    };
    #endregion
    #endregion
}
namespace Api
{
    #region 枚举类型
    #region TextAlignTypes
    /// <summary>
    /// 文本段落的排列模式
    /// </summary>
    public enum TextAlignTypes
    {
        /// <summary>
        /// 居左
        /// </summary>
        Left,
        /// <summary>
        /// 居中
        /// </summary>
        Center,
        /// <summary>
        /// 居右
        /// </summary>
        Right,
    }
    #endregion
    #region TitleAttributeType
    /// <summary>
    /// Title属性类型枚举
    /// </summary>
    public enum TitleAttributeType
    {
        /// <summary>
        /// 位置属性
        /// </summary>
        Position,
        /// <summary>
        /// 朝向属性
        /// </summary>
        Orientation,
        /// <summary>
        /// 大小属性
        /// </summary>
        Scale,
        /// <summary>
        /// 颜色属性
        /// </summary>
        Color,
        /// <summary>
        /// 纹理属性
        /// </summary>
        Texture,
        /// <summary>
        /// 透明度属性
        /// </summary>
        Transparency,
        /// <summary>
        /// 斜面属性
        /// </summary>
        Bevel,
        /// <summary>
        /// 同进同出属性
        /// </summary>
        ShowHide,
        /// <summary>
        /// 行距属性
        /// </summary>
        LineSpace,
        /// <summary>
        /// 距离属性
        /// </summary>
        CharacterSpace,
        /// <summary>
        /// 灯光属性
        /// </summary>
        Lights,
        /// <summary>
        /// 摄像机属性
        /// </summary>
        Camera,
        /// <summary>
        /// 文本属性设定
        /// </summary>
        TextSetting,
        /// <summary>
        /// 边框属性
        /// </summary>
        Frame,
        /// <summary>
        /// 爆炸属性
        /// </summary>
        Explosion,
        /// <summary>
        /// 文本属性对象设置
        /// </summary>
        TextObjects,
        /// <summary>
        /// 材质属性图库
        /// </summary>
        MaterialGallery,
        /// <summary>
        /// 图形属性图库(绘制出来的是Path)
        /// </summary>
        GraphicsObject,
        /// <summary>
        /// 几何体图形属性图库
        /// </summary>
        GeometricObject,
        /// <summary>
        /// 旋转体图形属性图库(绘制出来的是Lathe)
        /// </summary>
        LatheObject,
        /// <summary>
        /// 颜色面属性
        /// </summary>
        ColorFace,
    }
    #endregion
    #region  Title3DTitleChangedAction
    /// <summary>
    /// 3DTitle发生改变Action枚举
    /// </summary>
    public enum Title3DTitleChangedAction
    {
        /// <summary>
        /// 打开
        /// </summary>
        Open,
        /// <summary>
        /// 新建
        /// </summary>
        Add,
        /// <summary>
        /// 删除
        /// </summary>
        Remove,
        /// <summary>
        /// 选择
        /// </summary>
        Select,
    }
    #endregion
    #region TitlePluginType
    /// <summary>
    /// Title插件类型的枚举
    /// </summary>
    public enum TitlePluginType
    {
        /// <summary>
        /// 扭曲
        /// </summary>
        Distort,
        /// <summary>
        /// 爆炸
        /// </summary>
        Explosion,
        /// <summary>
        /// 边框
        /// </summary>
        Frame,
        /// <summary>
        /// 旋转
        /// </summary>
        Twist,
        /// <summary>
        /// 自定义平台
        /// </summary>
        MotionPath,
        /// <summary>
        /// 路径动画
        /// </summary>
        PathAnimation,
        /// <summary>
        /// 表面动画
        /// </summary>
        SurfaceAnimation,
        /// <summary>
        /// 自定义倒角
        /// </summary>
        CustomBevel,
    }
    #endregion
    #region TitlePluginType
    /// <summary>
    /// TitlePluginType Action枚举
    /// </summary>
    public enum TitlePluginTypeChangedAction
    {
        /// <summary>
        /// 动画插件添加
        /// </summary>
        Add,
        /// <summary>
        /// 动画插件删除
        /// </summary>
        Remove,
        /// <summary>
        /// 动画插件属性改变
        /// </summary>
        Changed,
    }
    #endregion
    #endregion
}
namespace Api
{
    #region 操作事件接口实体类发送参数
    #region 属性维度的监听
    #region TimelineDragTypeArgs 时间轴显示模式事件参数
    /// <summary>
    /// TimelineDragType模式事件参数
    /// </summary>
    public class TimelineDragTypeArgs : EventArgs
    {
        /// <summary>
        /// 时间轴显示按钮方式
        /// </summary>
        /// <param name="dragType">时间轴显示按钮方式</param>
        public TimelineDragTypeArgs(DragType dragType)
        {
            // The setter is private, so this constructor is the only place the drag type is set.
            // Every handler that receives the same instance sees the same value, and no subscriber
            // can change it for the handlers that run after it.
            this.DragType = dragType;
        }
        /// <summary>
        /// 时间轴显示按钮方式
        /// </summary>
        public DragType DragType { get; private set; }
    }
    #endregion
    #region TitleAttributeChangedEventArgs 属性改变消息参数
    /// <summary>
    /// 移动属性改变消息参数
    /// </summary>
    public class TitleAttributeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 发送移动属性改变消息参数
        /// </summary>
        public TitleAttributeChangedEventArgs()
        { }
        /// <summary>
        /// 发送移动属性改变消息参数
        /// </summary>
        /// <param name="attributeType">属性</param>
        public TitleAttributeChangedEventArgs(TitleAttributeType attributeType)
        {
            // The parameterless constructor never reaches this line, so AttributeType keeps the
            // enum default. That default is Position, the first member with value 0. A listener
            // cannot tell "Position changed" apart from "nothing was set", so callers that mean a
            // different attribute must use this constructor or set the property. The setter is
            // public, so a handler can change the type that later handlers on the same event see.
            this.AttributeType = attributeType;
        }
        /// <summary>
        /// 发送属性改变消息参数
        /// </summary>
        /// <param name="attributeType">属性</param>
        /// <param name="value">改变后的值</param>
        public TitleAttributeChangedEventArgs(TitleAttributeType attributeType, object value) : this(attributeType)
        {
            this.ChangedValue = value;
        }
        /// <summary>
        /// TitleAttributeType
        /// </summary>
        public TitleAttributeType AttributeType { get; set; }
        /// <summary>
        /// 改变后的值
        /// </summary>
        public object ChangedValue { get; set; }
    }
    #endregion
    #region TitlesKeyFrameTimeChangedEventArgs 关键帧事件参数
    /// <summary>
    /// 属性上的关键帧改变消息参数
    /// </summary>
    public class TitlesKeyFrameTimeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 属性上的关键帧改变消息参数
        /// </summary>
        /// <param name="time">关键帧位置</param>
        public TitlesKeyFrameTimeChangedEventArgs(double time)
        {
            // The time is stored exactly as given, with no check against the timeline duration and
            // no check for negative values. Listeners must handle out-of-range positions
            // themselves. The setter is public, so a handler that changes Time also changes what
            // every later subscriber reads from this shared instance.
            this.Time = time;
        }
        /// <summary>
        /// 关键帧位置
        /// </summary>
        public double Time { get; set; }
    }
    #endregion
    #region TitleColorFaceTypeChangedEventArgs  显示属性面消息参数
    /// <summary>
    /// 属性面消息参数
    /// </summary>
    public class TitleColorFaceTypeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 属性面消息参数
        /// </summary>
        /// <param name="colorFaceType">当前选中对象属性面</param>
        public TitleColorFaceTypeChangedEventArgs(ColorFaceType colorFaceType)
        {
            // The face type is stored without validation. Because the property can be written, one
            // subscriber can change the face that later subscribers act on during the same raise.
            this.ColorFaceType = colorFaceType;
        }
        /// <summary>
        /// ColorFaceType
        /// </summary>
        public ColorFaceType ColorFaceType { get; set; }
        /// <summary>
        /// 当前选中对象属性面
        /// </summary>
        public ColorFaceType ChangedValue { get { return ColorFaceType; } }
        /// <summary>
        /// 面所属的属性
        /// </summary>
        public TitleAttributeType TitleAttribute { get; set; }
        /// <summary>
        /// 选中的属性面
        /// </summary>
        public System.Collections.Generic.List<ColorFaceType> SelectedColorFaces { get; set; }
    }
    #endregion
    #region Title3DTitleChangedEventArgs 3DTitle发生改变消息参数
    /// <summary>
    /// 3DTitle发生改变消息参数
    /// </summary>
    public class Title3DTitleChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 3DTitle发生改变消息参数
        /// </summary>
        /// <param name="action">动作</param>
        public Title3DTitleChangedEventArgs(Title3DTitleChangedAction action)
        {
            // The action is the only payload, so listeners cannot see which title was opened,
            // added, removed or selected. They must read that from their own state. For example,
            // for Remove they must read it before or after the change, whichever the raiser
            // guarantees. The property can be written, so a handler can change the action seen by
            // the handlers after it.
            this.Action = action;
        }
        /// <summary>
        /// Action
        /// </summary>
        public Title3DTitleChangedAction Action { get; set; }
    }
    #endregion
    #region TitlePluginChangedEventArgs  Title插件改变消息参数
    /// <summary>
    /// Title插件改变消息参数
    /// </summary>
    public class TitlePluginChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Title插件改变消息参数
        /// </summary>
        /// <param name="action">动作</param>
        /// <param name="titlePluginType">类型</param>
        /// <param name="plugin">插件</param>
        public TitlePluginChangedEventArgs(TitlePluginTypeChangedAction action, TitlePluginType titlePluginType,
                                           Title3DAdapter.ITitleData plugin = null)
        {
            // These three assignments do not depend on each other, so their order does not matter.
            // The plugin type and the action are enum values and are copied.
            this.PlugTitleType = titlePluginType;
            // The action is stored unchecked. A listener that switches on Add, Remove and Changed
            // gets no fallback here for a value cast from an integer outside the enum.
            this.Action = action;
            // Only the reference is stored, and it is not checked for null. Handlers share the
            // same ITitleData object, so one handler's changes to it are visible to the rest. Any
            // handler that dereferences Plugin must allow for a null reference, because the
            // constructor accepts one.
            this.Plugin = plugin;
        }
        /// <summary>
        /// Action
        /// </summary>
        public TitlePluginTypeChangedAction Action { get; set; }
        /// <summary>
        /// TitlePluginType
        /// </summary>
        public TitlePluginType PlugTitleType { get; set; }
        /// <summary>
        /// ITitleData
        /// </summary>
        public Title3DAdapter.ITitleData Plugin { get; set; }
    }
    #endregion
    #endregion
    #endregion
}
