/*
 * Interface with nullable GaStarTime and GaEndTime, an integer code, and two string results.
 */
using System;

namespace Windows4FendaToFileRepair.Models;

public interface IGaFileInfo
{
	DateTime? GaStarTime { get; set; }

	DateTime? GaEndTime { get; set; }

	int GaCode { get; set; }

	string GaResult { get; set; }

	string GaFileDecodable { get; set; }
}
