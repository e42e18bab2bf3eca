/*
 * Declares one operation, ClearStorage, for wiping a storage's data.
 */
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using SQLite;

namespace GALRARIX.LocalStorage
{
	public interface ILocalStorageBase
	{
		void ClearStorage ();
	}
}
