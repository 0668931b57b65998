/*
 * Keeps one process-wide set of five observable lists of FileRepair entries, grouped by repair
 * type, so views bound to them see changes as they happen. GetFiles maps a repair type to its list
 * and sends any unlisted type to the video list. AddOrUpdate and Remove use the same grouping but
 * ignore types they do not list. An update first removes any entry with the same Id, then inserts
 * the new one at the front, so lists filled through AddOrUpdate stay newest first with one entry
 * per Id.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
	public sealed class RepairHistoryStore
	{
		/// <summary>
		/// Lazy builds the single instance on the first read of Instance, and its default mode lets
		/// only one thread run the factory.
		/// </summary>
		private static readonly Lazy<RepairHistoryStore> instance = new Lazy<RepairHistoryStore>(() => new RepairHistoryStore());

		private readonly ObservableCollection<FileRepair> photoFiles;

		private readonly ObservableCollection<FileRepair> videoFiles;

		private readonly ObservableCollection<FileRepair> documentFiles;

		private readonly ObservableCollection<FileRepair> audioFiles;

		private readonly ObservableCollection<FileRepair> mailFiles;

		public static RepairHistoryStore Instance
		{
			get
			{
				return instance.Value;
			}
		}

		private RepairHistoryStore()
		{
			this.photoFiles = new ObservableCollection<FileRepair>();
			this.videoFiles = new ObservableCollection<FileRepair>();
			this.documentFiles = new ObservableCollection<FileRepair>();
			this.audioFiles = new ObservableCollection<FileRepair>();
			this.mailFiles = new ObservableCollection<FileRepair>();
		}

		public ObservableCollection<FileRepair> GetFiles(RepairType repairType)
		{
			switch (repairType)
			{
			case RepairType.PhotoRepair:
			case RepairType.WavPhoto:
				return this.photoFiles;
			case RepairType.WordRepair:
			case RepairType.DocRepair:
				return this.documentFiles;
			case RepairType.AudioRepair:
				return this.audioFiles;
			case RepairType.MailRepair:
			case RepairType.ZipRepair:
				return this.mailFiles;
			// Any type not matched above, VideoRepair included, gets the video list here, whereas
			// AddOrUpdate and Remove skip unlisted types.
			default:
				return this.videoFiles;
			}
		}

		public void AddOrUpdate(FileRepair file)
		{
			if (file == null)
			{
				return;
			}
			ObservableCollection<FileRepair> observableCollection;
			switch (file.RepairType)
			{
			case RepairType.PhotoRepair:
			case RepairType.WavPhoto:
				observableCollection = this.photoFiles;
				break;
			case RepairType.AudioRepair:
				observableCollection = this.audioFiles;
				break;
			case RepairType.VideoRepair:
				observableCollection = this.videoFiles;
				break;
			case RepairType.WordRepair:
			case RepairType.DocRepair:
				observableCollection = this.documentFiles;
				break;
			case RepairType.MailRepair:
			case RepairType.ZipRepair:
				observableCollection = this.mailFiles;
				break;
			default:
				return;
			}
			// Removing before inserting moves an existing entry to the front: an entry with Id X
			// at index 3 is replaced by the new object at index 0.
			this.RemoveById(observableCollection, file.Id);
			this.Insert(observableCollection, file);
		}

		public void Remove(FileRepair file)
		{
			if (file == null)
			{
				return;
			}
			// Only types named here reach GetFiles, so unlisted types never fall through to its
			// video default.
			switch (file.RepairType)
			{
			case RepairType.PhotoRepair:
			case RepairType.WavPhoto:
			case RepairType.AudioRepair:
			case RepairType.VideoRepair:
			case RepairType.WordRepair:
			case RepairType.DocRepair:
			case RepairType.MailRepair:
			case RepairType.ZipRepair:
				break;
			default:
				return;
			}
			ObservableCollection<FileRepair> observableCollection = this.GetFiles(file.RepairType);
			this.RemoveById(observableCollection, file.Id);
		}

		public void RemoveAll(RepairType repairType)
		{
			ObservableCollection<FileRepair> files = this.GetFiles(repairType);
			// Removing from the end one by one raises a removal notification for each item instead
			// of a single reset.
			while (files.Count > 0)
			{
				files.RemoveAt(files.Count - 1);
			}
		}

		private void Insert(ObservableCollection<FileRepair> collection, FileRepair file)
		{
			// After RemoveById this check always passes; it only matters if Insert is called on
			// its own.
			if (!collection.Any((FileRepair item) => item.Id == file.Id))
			{
				collection.Insert(0, file);
			}
		}

		private void RemoveById(ObservableCollection<FileRepair> collection, Guid id)
		{
			// ToList copies the matches first, so removing them does not change the collection
			// while it is being enumerated.
			foreach (FileRepair match in collection.Where((FileRepair item) => item.Id == id).ToList())
			{
				collection.Remove(match);
			}
		}
	}
}
