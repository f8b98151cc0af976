// Stand-in for the effects asset's demo UI (UICanvasManager, ButtonTypes) that PEButtonScript calls.
using UnityEngine;

public enum ButtonTypes { NotDefined, Previous, Next }

public class UICanvasManager : MonoBehaviour
{
	public static UICanvasManager GlobalAccess;
	public bool MouseOverButton;
	public string ToolTipText = "";

	void Awake()
	{
		GlobalAccess = this;
	}

	public void UpdateToolTip(ButtonTypes type)
	{
		switch (type)
		{
			case ButtonTypes.Previous: ToolTipText = "Previous effect"; break;
			case ButtonTypes.Next: ToolTipText = "Next effect"; break;
			default: ToolTipText = ""; break;
		}
	}

	public void ClearToolTip()
	{
		ToolTipText = "";
	}

	public void UIButtonClick(ButtonTypes type)
	{
		Host.Write("EffectsDemo: clicked " + type);
	}
}
