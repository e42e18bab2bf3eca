namespace GALRARIX.DALs
{
    /// <summary>
    /// Marks the classes that fetch data from the web service (all derive from GeneralDAL).
    /// </summary>
    public interface IGeneralDAL
    {
    }
}
