/*
 * Settable data holders describing downloadable packages: each names a download URL, file name,
 * unsigned byte size and MD5 string, and HotUpdateConfig and TsServiceConfig add version strings
 * beside them. EnhanceAiConfig bundles several EnhanceChildConfig entries plus a list of more.
 */
using System;
using System.Collections.Generic;
using TS.MvvmLight;

namespace Windows4FendaToFileRepair.Models
{
    public class HotUpdateConfig
    {
        public string TsRepairService { get; set; }
        public string JpgRepairVersion { get; set; }
        public string VideoRepairVersion { get; set; }

        public string DocRepairVersion { get; set; }

        public string AudioRepairServiceVersion { get; set; }

        public string DownloadUrl { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// Unsigned, so a size can never be negative.
        /// </summary>
        public UInt64 FileSize { get; set; }
        public string FileMD5 { get; set; }

        public string WebSite { get; set; }
    }

    /// <summary>
    /// Its child entries are public fields rather than properties, while ServiceVersion is a
    /// property.
    /// </summary>
    public class EnhanceAiConfig
    {
        public EnhanceChildConfig EnhanceConfig;
        public EnhanceChildConfig OnnxConfig;
        public EnhanceChildConfig AiWsServerConfig;
        public EnhanceChildConfig AiTs;
        public EnhanceChildConfig Face;
        public EnhanceChildConfig Colorization;
        /// <summary>
        /// Holds further package entries beyond the named ones and stays null until assigned.
        /// </summary>
        public List<EnhanceChildConfig> ChildModels;

        public string ServiceVersion { get; set; }

        
    }

    public class EnhanceChildConfig
    {
        public string DownloadUrl { get; set; }
        public string FileName { get; set; }
        public UInt64 FileSize { get; set; }
        public string FileMD5 { get; set; }
    }

    public class TsServiceConfig
    {
        public string UpdateVersion { get; set; }
        public string DownloadUrl { get; set; }
        public string FileName { get; set; }
        public UInt64 FileSize { get; set; }
        public string FileMD5 { get; set; }
    }
}
