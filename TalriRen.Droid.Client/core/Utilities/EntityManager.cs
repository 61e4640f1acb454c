using TalriRen.Data;

namespace TalriRen.Utilities
{
    /// <summary>
    /// Stores any database object (e.g. the account after linking a provider).
    /// </summary>
    public static class EntityManager
    {
        /// <summary>
        /// Writes the object's row, adding it when it is not stored yet; a task is stored whole.
        /// </summary>
        public static void Persist(object entity)
        {
            TFMDBManager.PersistObject(entity);
        }
    }
}
