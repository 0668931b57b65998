/*
 * Byte enum of aspect ratios, where each member's Description attribute holds its text such as
 * "16:9".
 */
using System.ComponentModel;

namespace Windows4FendaToFileRepair.Models;

public enum AiRatio : byte
{
	[Description("ar")]
	None,
	[Description("1:1")]
	Square,
	[Description("3:4")]
	ThreeByFour,
	[Description("4:3")]
	FourByThree,
	[Description("16:9")]
	SixteenByNine,
	[Description("9:16")]
	NineBySixteen
}
