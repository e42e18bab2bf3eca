/*
 * Keeps a single row of API and ticket-filter settings. Set(ChatConfigContract) replaces the table
 * contents from a server config, Set(int) then stamps a user id onto that row, and Get reads it
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using SQLite;

namespace GALRARIX.LocalStorage
{
	public class KayakoSettingsStorage : LocalStorageBase<KayakoSettingEntity>
	{
		public KayakoSettingsStorage ()
			: base(typeof(KayakoSettingEntity))
		{

		}

		public KayakoSettingEntity Set(ChatConfigContract chatConfig)
		{
			try
			{
				// Clearing first keeps at most one settings row, but it also means a failed insert
				// leaves the table empty.
				ClearStorage();

				var entity = new KayakoSettingEntity()
				{
					apiKey = chatConfig.KayakoAPIKey,
					secretKey = chatConfig.KayakoAPISecretKey,
					apiUrl = chatConfig.KayakoAPIURL,
					trialEnabled = chatConfig.KayakoChatTrialEnabled,
					filterDepartments = String.Join(";", chatConfig.KayakoFilterTicketDepartmentIds),
					filterStatuses = String.Join(";", chatConfig.KayakoFilterTicketStatusIds),
					filterTypes = String.Join(";", chatConfig.KayakoFilterTicketTypeIds),
					createDepartment = chatConfig.KayakoTicketCreateDepartmentId,
					createPriority = chatConfig.KayakoTicketCreatePriorityId,
					createStatus = chatConfig.KayakoTicketCreateStatusId,
					createType = chatConfig.KayakoTicketCreateTypeId
				};

				_connection.Insert(entity);

				return entity;
			}
			catch (Exception)
			{
				// Any failure, including a null config or a database error, is replaced by a
				// server error carrying a fixed user message, and the original exception is
				// dropped.
				throw new GALRARIX.CommonClasses.ServerErrorException ("Не удалось подключиться к серверу. Нам очень жаль. Попробуйте позже.", 0, "Не удалось подключиться к серверу. Нам очень жаль. Попробуйте позже.", false);
			}
		}

		public KayakoSettingEntity Set(int userId)
		{
			// Requires Set(ChatConfigContract) to have stored a row first; with an empty table Get
			// returns null and the next line throws.
			var entity = Get ();
			entity.userId = userId;

			Console.WriteLine ("***** Storage " + userId);
			_connection.Update (entity);
			return entity;
		}


		public KayakoSettingEntity Get()
		{
			List<KayakoSettingEntity> list = null;

			list=_connection.Query<KayakoSettingEntity>("Select * from "+typeof(KayakoSettingEntity).Name, new object[]{ });

			return list.Count>0?list[0]:null;
		}

		public override void ClearStorage()
		{
			_connection.Execute("Delete from "+typeof(KayakoSettingEntity).Name, new object[]{ });
		}
	}
}
