/*
 * Value type pairing an unsigned view id with request parameters held as a string.
 */
namespace GALRARIX.BusinessLogics
{
	public struct JobModelInfo
	{
		public uint ViewId;
		public string RequestParams;
	}
}
