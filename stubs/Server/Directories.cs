// Stand-in for the accounting web service's reference data: the bank and measure-unit
// dictionaries, a small address directory (cities, streets, post indexes) and the ids of the
// helpdesk stand-in's department, priority, type and status. All names and codes are made up.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using GALRARIX.DataContracts;

namespace Server
{
	internal static class Directories
	{
		public const int HelpdeskDepartmentId = 1, HelpdeskPriorityId = 1, HelpdeskTypeId = 1, HelpdeskStatusId = 1;

		public static readonly List<BankInfo> Banks = new List<BankInfo>
		{
			new BankInfo { Name = "Банк Пример", FullName = "АО \"Банк Пример\"", BIK = "049999001" },
			new BankInfo { Name = "Северный Тестбанк", FullName = "ПАО \"Северный Тестбанк\"", BIK = "049999002" },
			new BankInfo { Name = "Речной кредит", FullName = "ООО КБ \"Речной кредит\"", BIK = "049999003" }
		};

		public static readonly List<MeasureUnitInfo> MeasureUnits = new List<MeasureUnitInfo>
		{
			new MeasureUnitInfo { Name = "Штука", NationalSymbol = "шт" },
			new MeasureUnitInfo { Name = "Килограмм", NationalSymbol = "кг" },
			new MeasureUnitInfo { Name = "Метр", NationalSymbol = "м" },
			new MeasureUnitInfo { Name = "Литр", NationalSymbol = "л" },
			new MeasureUnitInfo { Name = "Час", NationalSymbol = "ч" },
			new MeasureUnitInfo { Name = "Услуга", NationalSymbol = "усл" }
		};

		public static readonly List<CityInfo> Cities = new List<CityInfo>
		{
			new CityInfo { Code = "9900000100000", FormalName = "Приморск", FullName = "г. Приморск" },
			new CityInfo { Code = "9900000200000", FormalName = "Приозёрный", FullName = "пгт. Приозёрный" },
			new CityInfo { Code = "9900000300000", FormalName = "Нагорье", FullName = "с. Нагорье" }
		};

		/// <summary>Streets of the cities; houses up to SplitHouse have IndexLow, the others IndexHigh.</summary>
		public static readonly List<StreetEntry> Streets = new List<StreetEntry>
		{
			Street("9900000100000", "99000001000000001", "Морская", "ул. Морская", 40, "690101", "690102"),
			Street("9900000100000", "99000001000000002", "Маячная", "ул. Маячная", 25, "690103", "690104"),
			Street("9900000100000", "99000001000000003", "Портовый", "пер. Портовый", 999, "690105", "690105"),
			Street("9900000200000", "99000002000000001", "Озёрная", "ул. Озёрная", 30, "690201", "690202"),
			Street("9900000200000", "99000002000000002", "Лесная", "ул. Лесная", 999, "690203", "690203"),
			Street("9900000300000", "99000003000000001", "Центральная", "ул. Центральная", 999, "690301", "690301")
		};

		/// <summary>The post index of a house on a street (by street code); null for an unknown street or house.</summary>
		public static string PostIndex(string streetCode, string house)
		{
			var street = Streets.FirstOrDefault(s => s.Street.Code == streetCode);
			var number = Regex.Match(house ?? "", @"^\s*(\d+)");
			if (street == null || !number.Success)
				return null;
			return int.Parse(number.Groups[1].Value) <= street.SplitHouse ? street.IndexLow : street.IndexHigh;
		}

		private static StreetEntry Street(string cityCode, string code, string name, string fullName, int splitHouse, string indexLow, string indexHigh)
		{
			return new StreetEntry
			{
				CityCode = cityCode, Street = new StreetInfo { Code = code, FormalName = name, FullName = fullName },
				SplitHouse = splitHouse, IndexLow = indexLow, IndexHigh = indexHigh
			};
		}

		internal class StreetEntry
		{
			public string CityCode;
			public StreetInfo Street;
			public int SplitHouse;
			public string IndexLow, IndexHigh;
		}
	}
}
