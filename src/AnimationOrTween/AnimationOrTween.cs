using UnityEngine;
namespace AnimationOrTween
{
    /// <summary> 触发类型。 </summary>
    public enum Trigger
    {
        /// <summary>
        /// Members take numbers from 0 in the order written, and Unity saves enum fields as those
        /// numbers.
        /// </summary>
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        /// <summary>
        /// Add new triggers only after this one, or saved triggers will point at different members.
        /// </summary>
        OnSelectFalse,
    }

    /// <summary> 启用标准，用来触发事件。 </summary>
    public enum EnableCondition
    {
        ///<summary>
        /// Do nothing, simply play the animation.
        ///</summary>
        DoNothing,
        ///<summary>
        /// If the object is disabled, activate it and then play the animation.
        ///</summary>
        EnableThenPlay,
        ///<summary>
        /// Play the animation even if the object is disabled.
        ///</summary>
        IgnoreDisabledState,
    }

    /// <summary> 事件完成后禁用条件。 </summary>
    public enum DisableCondition
    {
        ///<summary>
        /// Disable the object after the tween finishes.
        ///</summary>
        DisableAfterReverse = -1,
        ///<summary>
        /// Do not disable the object after the tween finishes.
        ///</summary>
        DoNotDisable = 0,
        ///<summary>
        /// Disable the object after the tween finishes playing in the forward direction.
        ///</summary>
        DisableAfterForward = 1,
    }

    /// <summary> 播放方向。 </summary>
    public enum Direction
    {
        /// <summary> 反方向。 </summary>
        Reverse = -1,

        /// <summary> 翻折。 </summary>
        Toggle = 0,

        /// <summary> 正方向。 </summary>
        Forward = 1,
    }
}
