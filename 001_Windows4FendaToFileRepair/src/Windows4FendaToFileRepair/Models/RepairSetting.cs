/*
 * Plain holders for repair settings. The general and advanced forms each carry config, log, temp,
 * damaged-file and output paths, and the advanced form also carries a sample path. The audio and
 * document subclasses each add an integer Method.
 */
namespace Windows4FendaToFileRepair.Models
{
	using System.Windows.Threading;

	/// <summary>
	/// 正常模式修复设置
	/// </summary>
	public class RepairGeneral
	{
		/// <summary>
		/// Every member is an unvalidated auto-property, so each value stays null, or zero for
		/// Method, until it is set.
		/// </summary>
		public string Config { get; set; }
		public string LogPath { get; set; }
		public string TempPath { get; set; }
		public string DamagedPath { get; set; }
		public string OutFilePath { get; set; }
	}

	/// <summary>
	/// 高级的修复设置
	/// </summary>
	public class RepairAdvanced
	{
		public string Config { get; set; }
		public string LogPath { get; set; }
		public string TempPath { get; set; }
		public string DamagedPath { get; set; }
		public string OutFilePath { get; set; }
		public string SamplePath { get; set; }
	}

	/// <summary>
	/// 正常模式音频的修复设置
	/// </summary>
	public class RepairGeneralAudio : RepairGeneral
	{
		public int Method { get; set; }
	}

	/// <summary>
	/// 高级模式音频的修复设置
	/// </summary>
	public class RepairAdvancedAudio : RepairAdvanced
	{
		public int Method { get; set; }
	}

	/// <summary>
	/// 正常模式文档的修复设置
	/// </summary>
	public class RepairGeneralDoc : RepairGeneral
	{
		public int Method { get; set; }
	}
	
	/// <summary>
	/// 高级模式文档的修复设置
	/// </summary>
	public class RepairAdvancedDoc : RepairAdvanced
	{
		public int Method { get; set; }
	}
}
