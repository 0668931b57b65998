/*
 * Supplies the process name, pipe names, launch argument and type tag that the NamedPipeRepair
 * base uses for a document repair helper, through one lazily created shared instance. Each repair
 * method passes its inputs to NamedPipeWriteMultipleFile and hands the returned string, through a
 * supplier lambda, to NamedPipeRead, which fills a ref result. The integer methods return that
 * result as it stands after the read. RepairGeneralDoc also builds the target directory, turns an
 * empty result list into error code -1 and logs both the file count and the elapsed time.
 */
using System;
using System.Collections.Generic;

namespace Windows4FendaToFileRepair.Helper
{
    public class NamedPipeRepairDoc : NamedPipeRepair
    {
        /// <summary>
        /// Guards the first creation of the shared instance in Instance.
        /// </summary>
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
        /// <summary>
        /// The outer null check skips the lock once the instance exists, and the inner check stops
        /// two threads that both saw null from each creating one.
        /// </summary>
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
        /// <summary>
        /// Private so the only way to get an object is through Instance.
        /// </summary>
        private NamedPipeRepairDoc()
        {

        }
        /// <summary>
        /// The result starts at 0, and that is what the caller receives if NamedPipeRead does not
        /// assign it.
        /// </summary>
        public int AdvancedRepairPsb(string sampleFile, string corruptedFile, string outPutDirectory)
        {
            string argument = NamedPipeWriteMultipleFile(sampleFile, corruptedFile, outPutDirectory);
            int result = 0;
            NamedPipeRead(ref result, supplier: () => argument);
            return result;
        }

        public int AdvancedRepairPsd(string sampleFile, string corruptedFile, string outPutDirectory)
        {
            string argument = NamedPipeWriteMultipleFile(sampleFile, corruptedFile, outPutDirectory);
            int result = 0;
            NamedPipeRead(ref result, supplier: () => argument);
            return result;
        }

        /// <summary>
        /// The elapsed time logged at the end is measured from startCallCrack. It therefore covers
        /// building the directory as well as the pipe round trip.
        /// </summary>
        public List<string> RepairGeneralDoc(string source, string extension, string batchId, Guid id, out int errorCode)
        {
            // An out parameter must be assigned before return, so it is set before any other step
            // runs.
            errorCode = 0;
            List<string> result = new List<string>() { };
            DateTime startCallCrack = DateTime.Now;
            // The target directory is derived from the source, the id, the format mapped from the
            // extension and the batch id.
            string targetPath = AgentHelper.GeneralDirectory(source, id, AgentHelper.ExtensionMapFormat(extension), batchId);
            // The extension is lowercased so ".DOCX" and ".docx" send the same value, and the path
            // from CreateResultPath travels as the second argument.
            string argument = NamedPipeWriteMultipleFile(source, AgentHelper.CreateResultPath(), targetPath, extension.ToLower());
            NamedPipeRead(ref result, defaultValue: new List<string>(), supplier: () => argument);
            // Success is judged only by count: three returned paths give 0 and an empty list gives
            // -1.
            errorCode = result.Count > 0 ? 0 : -1;
            // The file-count line is logged before the timing line, so the two log lines always
            // appear in that order.
            RecordCollect(batchId, source, extension, result);
            RecordCollect(errorCode, batchId, extension, startCallCrack);
            return result;
        }

        public int RepairAdvancedDoc(string sampleFile, string corruptedFile, string saveFile)
        {
            string argument = NamedPipeWriteMultipleFile(sampleFile, corruptedFile, saveFile);
            int result = 0;
            NamedPipeRead(ref result, supplier: () => argument);
            return result;
        }

        public int RepairAdvancedZip(string sampleFile, string corruptedFile, string saveFile)
        {
            string argument = NamedPipeWriteMultipleFile(sampleFile, corruptedFile, saveFile);
            int result = 0;
            NamedPipeRead(ref result, supplier: () => argument);
            return result;
        }

        private void RecordCollect(string batchId, string source, string extension, List<string> files)
        {
            LogHelper.LogInstance.WriteLog($"{nameof(RepairGeneralDoc)} {batchId} {source} ({extension}): {files.Count} files");
        }
        /// <summary>
        /// Elapsed seconds are formatted to one decimal place, so 2.34 seconds is logged as "2.3s".
        /// </summary>
        private void RecordCollect(int errorCode, string batchId, string extension, DateTime startCallCrack)
        {
            LogHelper.LogInstance.WriteLog($"{nameof(RepairGeneralDoc)} {batchId} ({extension}): error {errorCode} in {(DateTime.Now - startCallCrack).TotalSeconds:0.0}s");
        }
    }
}
