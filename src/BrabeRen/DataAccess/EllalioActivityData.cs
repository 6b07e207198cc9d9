/*
 * Deletes an activity together with its shortcut links, all in one transaction on a database
 * connection opened for this call. It sets the inherited _transaction field before calling Save,
 * so the base class's delete command runs on that same connection and transaction.
 */
namespace BrabeRen.DataAccess
{
    #region Usings

    using System.Windows.Forms;
    using System.Data.OleDb;

    using BrabeRen.BusinessEntities;
    using global::HelperClasses;

    #endregion

    /// <summary>
    /// Activity Data Class
    /// </summary>
    public class EllalioActivityData : ActivityData
    {
        #region Public Methods

        /// <summary>
        /// Delete an activity
        /// </summary>
        /// <param name="activity"></param>
        /// <returns></returns>
        public bool DeleteActivity(ActivityEntity activity)
        {
            AccessDatabase data = new AccessDatabase();
            LinkData link = new LinkData();
            _transaction = data.Connection.BeginTransaction();

            try
            {
                // First delete links for this activity
                foreach (ShortcutEntity item in activity.Links)
                {
                    // Links are marked Delete and saved before the activity itself. Their
                    // in-memory status stays Delete even if the transaction is later rolled back.
                    item.Status = EditStatus.EStatus.Delete;
                    link.Save(item, _transaction);
                }

                activity.Status = EditStatus.EStatus.Delete;
                // The result of Save is not used, so success here means only that no exception was
                // raised.
                Save(activity, _transaction);

                _transaction.Commit();
            }
            catch
            {
                _transaction.Rollback();
                throw;
            }
            finally
            {
                // Disposed after the commit or rollback, so the transaction has ended before its
                // connection is released.
                data.Dispose();
            }

            return true;
        }

        #endregion
    }
}
