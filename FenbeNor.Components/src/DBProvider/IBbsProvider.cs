/*
 * Declares a provider with a read-only Db object and an error flag. For each of the DvBbs and
 * DzBbs types it has a row lookup by user name, a Set method and an Update method.
 */
using FenbeNor.Components.Business;
using System.Data;

namespace FenbeNor.Components.DBProvider
{
    public interface IBbsProvider
    {
        #region 属性 ...

        DbObject Db { get; }
        bool HaveError { get; }

        #endregion

        DataRow GetDvUserInfo(string userName);

        void SetUserInfoToDvBbs(DvBbs dv);

        void UpdateUserInfoToBbsDv(DvBbs dv);

        DataRow GetDzUserInfo(string userName);

        void SetUserInfoToDzBbs(DzBbs dv);

        void UpdateUserInfoToBbsDz(DzBbs dv);

    }

}
