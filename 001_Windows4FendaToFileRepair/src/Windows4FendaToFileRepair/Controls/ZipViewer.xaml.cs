/*
 * Shows the entries of a ZIP archive for the FileRepair set as Source. Setting Source writes the
 * file's name and size into the header text blocks, empties the shared entry list and refills it
 * from the archive's directory. If any entry is encrypted, a password dialog must return 1 before
 * entries are listed. A damaged or missing archive leaves the list empty.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Dialogs;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// Interaction logic for ZipViewer.xaml
    /// </summary>
    public partial class ZipViewer : UserControl
    {
        /// <summary>
        /// Created once and bound once, then refilled in place, so the grid follows each change
        /// without rebinding.
        /// </summary>
        private readonly ObservableCollection<ZipFileMethod> _zipFileMethods;

        private ObservableCollection<ZipFileMethod> ZipFileMethods
        {
            get { return this._zipFileMethods; }
        }

        #region Source

        /// <summary>
        /// The default is null, and a null Source is ignored by the change handler.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(FileRepair), typeof(ZipViewer), new PropertyMetadata(default(FileRepair), SourcePropertyChangedHandle));

        public FileRepair Source
        {
            get { return (FileRepair)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        #endregion

        public ZipViewer()
        {
            InitializeComponent();

            this._zipFileMethods = new ObservableCollection<ZipFileMethod>();

            // The grid is bound here because the change handler only edits this collection and
            // never sets ItemsSource itself.
            this.TreeDataGrid.ItemsSource = this._zipFileMethods;
        }

        private static void SourcePropertyChangedHandle(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var us = (ZipViewer)sender;
            FileRepair repair = null;
            // A null value returns before anything is touched, so the previous file's name, size
            // and rows stay on screen.
            if (e.NewValue == null)
                return;

            repair = e.NewValue as FileRepair;

            us.FileNameTb.Text = repair.FileName;
            us.FileSizeTb.Text = repair.FileSize.FormatFileSizeReal();

            // The list is cleared before the archive is opened, so a failed or cancelled open
            // shows an empty grid and not the last archive's rows.
            us._zipFileMethods.Clear();
            try
            {
                // The entries of the archive, read from its directory
                using (var archive = ZipFile.OpenRead(repair.FilePath))
                {
                    // A locked archive shows its entries once its password is given
                    if (archive.Entries.Any(entry => entry.IsEncrypted) && ZipPasswordDialog.ShowPasswordDialog(repair) != 1)
                    {
                        // The header already shows the new file while the grid stays empty.
                        return;
                    }
                    foreach (var filedecodeitem in archive.Entries)
                    {
                        // A folder entry such as "docs/" has an empty Name, so it is marked as a
                        // directory, while FullName keeps "docs/".
                        ZipFileMethod fileMethod = new ZipFileMethod()
                        {
                            FileName = filedecodeitem.FullName,
                            FileExtension = Path.GetExtension(filedecodeitem.Name),
                            Size = filedecodeitem.Length,
                            LastModifiedTime = filedecodeitem.LastWriteTime.ToString("g"),
                            IsDirectory = filedecodeitem.Name.Length == 0
                        };
                        us._zipFileMethods.Add(fileMethod);
                    }
                }
            }
            catch (Exception ex) when (ex is InvalidDataException || ex is IOException)
            {
                // the archive's directory is damaged or the file is gone: nothing to list
            }
        }
    }
}
