/*
 * Holds the upload caps sent inside the initialization reply: file count, per-file and total
 * sizes, content bytes and allowed extensions, each read from its snake_case JSON key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Windows4FendaToFileRepair.Models.QuestionnaireUpload;

public class QuestionnaireUploadLimits
{
	[JsonProperty("max_files")]
	public int MaximumFileCount { get; set; }

	[JsonProperty("max_file_size")]
	public long MaximumFileSize { get; set; }

	[JsonProperty("max_total_size")]
	public long MaximumTotalSize { get; set; }

	[JsonProperty("max_content_bytes")]
	public int MaximumContentBytes { get; set; }

	[JsonProperty("allowed_extensions")]
	public List<string> AllowedExtensions { get; set; }
}
