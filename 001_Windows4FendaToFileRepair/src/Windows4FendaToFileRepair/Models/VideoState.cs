namespace Windows4FendaToFileRepair.Models;

/// <summary>
/// What the video engine found of a repaired video
/// </summary>
public enum VideoState
{
	None,
	FixSucceed,
	FixFail,
	CorruptedDC,
	FileDamage
}
