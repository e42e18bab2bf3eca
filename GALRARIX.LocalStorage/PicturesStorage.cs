/*
 * Caches downloaded pictures as files in a PicCache subfolder and maps each URL to its file
 * through PictureEntity rows. Get reuses a row when its file still exists and deletes a row whose
 * file is gone. Otherwise it downloads the picture and inserts a placeholder row to get an id. It
 * names the file from that id, writes the file and stores the real path. DeleteAll clears the
 * folder and the table together under the same lock.
 */
using System;
using System.Threading.Tasks;
using GALRARIX.CommonClasses;

namespace GALRARIX.LocalStorage
{
	public class PicturesStorage : LocalStorageBase<PictureEntity>
	{
		static object _lock_object = new object();
		
		public PicturesStorage () : base()
		{
		}
		
		object GetPicturesFolder ()
		{
			var root = FileIoHelper.GetLocalFolder ();
            return FileIoHelper.GetOrCreateSubfolder (root, "PicCache");
		}
		
		/// <summary>
		/// Prefers an extension at the end of the URL, then one anywhere in it. For example,
		/// "a.PNG?x=1" is lowercased, fails the end check and matches png in the second loop. No
		/// match gives "bin".
		/// </summary>
		string GetUrlExtension (string url)
		{
			url = url.ToLower ();
			var exts = new [] { "jpg", "png", "gif", "bmp", "jpeg" };
			foreach (var ext in exts) {
				if (url.EndsWith ("." + ext))
					return ext;
			}
			
			foreach (var ext in exts) {
				if (url.Contains ("." + ext))
					return ext;
			}
			
			return "bin";
		}
		
		/// <summary>
		/// Returns the local path of a cached picture, downloading it if needed
		/// </summary>
		public async Task<string> Get (string url, bool force = true)
		{
			var tableName = _connection.GetMapping<PictureEntity>(). TableName;
			
			var entries = _connection.Query<PictureEntity> ("Select * from " + tableName + " where Url = ?", url);
            
            // A count above one falls through to a new download without deleting the existing
            // rows.
            if (entries.Count == 1)
            {
							/* lets forget about file info, because:
									a) whole cache is in a single directory
									b) fs has no CreationTime
									*/
            	if (FileIoHelper.FileExists (GetPicturesFolder (), entries [0].Path))
					{
					return entries[0].Path;
				}
				else
					_connection.Execute ("delete from " + tableName + " where Url = ?", url);
			}
			
			// With force false, a missing or stale entry yields null instead of a download.
			if (!force)
				return null;
			
			var bytes = await NetHelper.GetBytesFromUrl (url);
			
			lock (_lock_object) {
				var entity = new PictureEntity ();
				entity.Url = url;
				// Placeholder path until the update below. The insert supplies the id that becomes
				// the file name.
				entity.Path = "-";
				
				_connection.Insert (entity);
				var id = entity.Id;
				
				var name = id.ToString () + "." + GetUrlExtension (url);
				
				var folder = GetPicturesFolder ();
				var file = FileIoHelper.OpenOrCreateFile (folder, name);

				FileIoHelper.WriteFileContents (file, bytes);
				
				var path = FileIoHelper.GetFilePath (file);
				entity.Path = path;
				
				_connection.Update (entity);
                
				return path;
			}
		}
		
		public void DeleteAll ()
		{
			lock (_lock_object) {
				FileIoHelper.DeleteAllFiles (GetPicturesFolder ());
				_connection.DeleteAll<PictureEntity> ();
			}
		}
	}
}
