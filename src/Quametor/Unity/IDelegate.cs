namespace Quametor.Unity
{
    /// <summary> 初始化回调 </summary>
    public delegate void InitDelegate() ;

    /// <summary> 隐藏游戏回调 </summary>
    public delegate void HideUnityDelegate(bool isUnityShown);

    /// <summary> 回调信息 </summary>
    public delegate void QuametorDelegate<T>(T result) where T : IResult;
}
