using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;

namespace Windows4FendaToFileRepair.Helper
{
    public class NamedPipeRepairDoc : NamedPipeRepair
    {
        private static readonly object m_lock = new object();
        private static NamedPipeRepairDoc instance = null;
        public override string ProcessType
        {
            get
            {
                return PipeMessage.PipeTypeDocFileRepair;
            }
        }
        public override string ProcessName
        {
            get
            {
                return "Windows4FendaToDoc.exe";
            }
        }
        public override string WritePipeName
        {
            get
            {
                return "DocWritePipeMessage";
            }
        }
        public override string ReadPipeName
        {
            get
            {
                return "DocReadPipeMessage";
            }
        }
        public override string Arguments
        {
            get
            {
                return "PipeDoc";
            }
        }
        public static NamedPipeRepairDoc Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (m_lock)
                    {
                        if (instance == null)
                        {
                            instance = new NamedPipeRepairDoc();
                        }
                    }
                }
                return instance;
            }
        }
        private NamedPipeRepairDoc()
        {

        }
        public int AdvancedRepairPsb(string sampleFile, string corruptedFile, string outPutDirectory)
        {
            return 0;
        }

        public int AdvancedRepairPsd(string sampleFile, string corruptedFile, string outPutDirectory)
        {
            return 0;
        }

        public List<string> RepairGeneralDoc(string source, string extension, string batchId, Guid id, out int errorCode)
        {
            errorCode = 0;
            List<string> result = new List<string>() { };
            return null;
        }

        public int RepairAdvancedDoc(string sampleFile, string corruptedFile, string saveFile)
        {
            return 0;
        }

        public int RepairAdvancedZip(string sampleFile, string corruptedFile, string saveFile)
        {
            return 0;
        }

        private void RecordCollect(string batchId, string source, string extension, List<string> files)
        {
        }
        private void RecordCollect(int errorCode, string batchId, string extension, DateTime startCallCrack)
        {
        }
    }
}
