using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class AutoConfig
{
	private bool isSelectFileDialog;

	private bool isShowDialog;

	private string version;

	private Dictionary<string, byte> photoRepairSettings;

	private Dictionary<string, byte> videoRepairSettings;

	private Dictionary<string, byte> docRepairSettings;

	private Dictionary<string, byte> audioRepairSettings;

	public bool IsSelectFileDialog
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return isSelectFileDialog;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			isSelectFileDialog = value;
		}
	}

	public bool IsShowDialog
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return isShowDialog;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			isShowDialog = value;
		}
	}

	public string Version
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return version;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			version = value;
		}
	}

	public Dictionary<string, byte> PhotoRepairSettings
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return photoRepairSettings;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			photoRepairSettings = value;
		}
	}

	public Dictionary<string, byte> VideoRepairSettings
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return videoRepairSettings;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			videoRepairSettings = value;
		}
	}

	public Dictionary<string, byte> DocRepairSettings
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return docRepairSettings;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			docRepairSettings = value;
		}
	}

	public Dictionary<string, byte> AudioRepairSettings
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return audioRepairSettings;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			audioRepairSettings = value;
		}
	}
}
