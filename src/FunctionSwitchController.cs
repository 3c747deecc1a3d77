using UnityEngine;

/// <summary>
/// The aiming aids' switches. bDisplayLaser (the aim line) and bAccurateOperation (fine aiming)
/// are one-shot flags: the game panel applies them once and clears them.
/// </summary>
public class FunctionSwitchController : MonoBehaviour {

	public int bUseAimAt = 1;
	public int bDisplayLaser = 0;
	public int bAccurateOperation = 0;

	private static FunctionSwitchController s_instance;

	public static FunctionSwitchController Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType<FunctionSwitchController>();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Turns off the switch that belongs to the toggle named toggleName.
	/// </summary>
	public void DoFuncSwitchOff(string toggleName)
	{
		if (toggleName == "Toggle_fuzhuxian")
		{
			bDisplayLaser = 0;
		}
		else if (toggleName == "Toggle_jingxi")
		{
			bAccurateOperation = 0;
		}
	}
}
