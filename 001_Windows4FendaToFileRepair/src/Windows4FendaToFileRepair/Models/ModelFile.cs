/*
 * Enum of seventeen model file identifiers, valued zero to sixteen in declared order.
 */
namespace Windows4FendaToFileRepair.Models;

public enum ModelFile
{
	opVENSR_2x_CLC,
	opVENSR_4x_CLC,
	opGeneralSR_2x_CLC,
	opVENFaceGeneralSR_2x_CLC,
	opVENFaceSoftGeneralSR_2x_CLC,
	opAnimeSR_4x,
	opColorization,
	opFastSR_2x,
	opFastSR_4x,
	opTextureEnhance_2x,
	opSRFaceEnhanceSoft_2x,
	opSRFaceEnhanceSoft_4x,
	opSRFaceEnhanceSharp_2x,
	opSRFaceEnhanceSharp_4x,
	opDeNoiseSR_1x_FixOverlap,
	opDeNoiseSR_4x_FixOverlap,
	/// <summary>
	/// This member has value 16, while opColorization is 6.
	/// </summary>
	opColorization_New
}
