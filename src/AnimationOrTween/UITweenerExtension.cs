/*
 * Declares the tween-related enums for direction, trigger events and enable or disable conditions.
 * Direction and DisableCondition both use the values -1, 0 and 1 for their reverse, neutral and
 * forward members.
 */
namespace AnimationOrTween
{
	// 방향(상황)
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	
	// Enable, Disable 조건들
	public enum Trigger
	{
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
	    OnSelectFalse,
	}
    
	// 액티브 조건들
	public enum EnableCondition
	{
	    DoNothing,
	    EnableThenPlay,
	}
    
	// 액티브 해제 조건들
	public enum DisableCondition
	{
        DisableAfterReverse = -1,
        DoNotDisable        =  0,
        DisableAfterForward =  1, // 애니메이션되고 비활성화 됨
	}
}
