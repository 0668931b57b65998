/*
 * Captures one batch of file paths for a repair type under a new id. All values are set in the
 * constructor and stay fixed afterwards because the setters are private.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Windows4FendaToFileRepair.Models
{
    public sealed class QuestionnaireResourceBatch
    {
        public QuestionnaireResourceBatch(RepairType repairType, IEnumerable<string> filePaths)
        {
            // The "N" format gives 32 hex digits without hyphens.
            this.BatchId = Guid.NewGuid().ToString("N");
            this.RepairType = repairType;
            // A null sequence becomes empty and blank paths are dropped; the rest are copied in
            // order, duplicates included, so later changes to the source do not reach the batch.
            this.FilePaths = new ReadOnlyCollection<string>(
                (filePaths ?? Enumerable.Empty<string>())
                    .Where(path => !string.IsNullOrWhiteSpace(path))
                    .ToList());
        }

        public string BatchId
        {
            get { return this.batchId; }
            private set { this.batchId = value; }
        }
        private string batchId;

        public RepairType RepairType
        {
            get { return this.repairType; }
            private set { this.repairType = value; }
        }
        private RepairType repairType;

        public ReadOnlyCollection<string> FilePaths
        {
            get { return this.filePaths; }
            private set { this.filePaths = value; }
        }
        private ReadOnlyCollection<string> filePaths;
    }
}
