/*
 * Saves ShortcutEntity links and fills in their details through one LinkData instance, rethrowing
 * any data-layer exception unchanged to the caller.
 */
using BrabeRen.BusinessEntities;
using BrabeRen.DataAccess;

namespace BrabeRen.BusinessLogic
{
    public class LinkLogic
    {
        LinkData _linkData = new LinkData();

        #region Public methods
        public bool Save(ShortcutEntity link)
        {
            try
            {
                return _linkData.Save(link, null);
            }
            catch
            {
                throw;
            }
        }
        public void GetLinkDetails(ShortcutEntity link)
        {
            try
            {
                _linkData.GetLinkDetails(link);
            }
            catch
            {
                throw;
            }
        }
        #endregion Public methods
    }
}
