/*
 * Groups independent enums for document programs, file extensions, bitmap output formats,
 * collection categories, enhancement download status and steps, collection events, and
 * server-sent-event channels and connection states. No enum refers to another, and each starts at
 * zero.
 */
using System;
using System.Windows;
using Windows4FendaToFileRepair.Controls;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Helper
{
	public enum DocumentExe
	{
		None,
		WPS,
		Office
	}

	/// <summary>
	/// Values run from None = 0 to Win7z = 96, inside the byte range; inserting a member renumbers
	/// every later one.
	/// </summary>
	public enum FileExtension : byte
	{
		None,
		Jpg,
		Jpeg,
		Arw,
		Crw,
		Cr2,
		Erf,
		Nef,
		Pef,
		Orf,
		Raw,
		Raf,
		Srw,
		Svg,
		Tiff,
		Tif,
		Gif,
		Png,
		Gpr,
		Nrf,
		Sr2,
		Nrw,
		Cr3,
		Dng,
		Heic,
		Webp,
		Jfif,
		Ico,
		Bmp,
		Emf,
		Exif,
		Jxl,
		Avif,
		Mp4,
		Mov,
		M4v,
		Video3g2,
		Video3gp,
		Mkv,
		Wmv,
		Avi,
		Mpeg,
		Mxf,
		Rmvb,
		Mts,
		Flv,
		Ts,
		M2ts,
		Rm,
		Insv,
		Rsv,
		Klv,
		Mpg,
		Aep,
		Swf,
		Dat,
		Webm,
		Mp3,
		Aac,
		M4a,
		Wav,
		Flac,
		Ape,
		Ogg,
		Wma,
		Oga,
		Docx,
		Pptx,
		Xlsx,
		Doc,
		Ppt,
		Xls,
		Epub,
		Pdf,
		Ai,
		Psd,
		Psb,
		Docm,
		Pptm,
		Xlsm,
		Dotm,
		Potm,
		Xltm,
		Key,
		Numbers,
		Csv,
		Papes,
		Rtf,
		Txt,
		Vcf,
		Mobi,
		Azw3,
		Zip,
		Hwp,
		Hwpx,
		Rar,
		Win7z
	}

	public enum BitmapFormat
	{
		Png,
		Jpg,
		Bmp
	}

	public enum CollectType : byte
	{
		None,
		Video,
		Photo,
		Document,
		Audio
	}

	/// <summary>
	/// Start is zero, so an unset status reads as Start.
	/// </summary>
	public enum EnhanceUpdateStatus : byte
	{
		Start,
		Downloading,
		Pause,
		Stop,
		Complete,
		Fail,
		SpaceError
	}

	/// <summary>
	/// Backed by int explicitly, unlike the byte-backed enums here.
	/// </summary>
	public enum EnhanceDownLoadType : int
	{
		None,
		DownLoadConfig,
		DownLoadMds,
		CopyFile
	}

	public enum CollectEvent : byte
	{
		All,
		FastRepairFail,
		AdvanceRepairFail
	}

	public enum CloudEnhanceSseChannel
	{
		Progress,
		Preview
	}

	public enum CloudEnhanceSseConnectionState
	{
		Connecting,
		Connected,
		Disconnected,
		Reconnecting,
		Closed
	}
}
