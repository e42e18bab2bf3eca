using System;

namespace GALRARIX.LocalStorage
{
	/// <summary>
	/// Helpdesk settings from the server configuration (ChatConfigContract) and the helpdesk user
	/// id. The filter lists are ';'-joined ids. Id is the implicit primary key.
	/// </summary>
	public class KayakoSettingEntity
	{
		public int Id { get; set; }

		public string apiKey { get; set; }

		public string secretKey { get; set; }

		public string apiUrl { get; set; }

		public bool trialEnabled { get; set; }

		public string filterDepartments { get; set; }

		public string filterStatuses { get; set; }

		public string filterTypes { get; set; }

		public int createDepartment { get; set; }

		public int createPriority { get; set; }

		public int createStatus { get; set; }

		public int createType { get; set; }

		public int userId { get; set; }
	}
}
