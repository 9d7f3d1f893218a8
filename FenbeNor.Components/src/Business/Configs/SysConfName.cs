/*
 * Names system configuration entries with explicit values 0 through 13, so the stored value 6
 * casts back to EncryKey and 13 to PhoneServerAccount.
 */
namespace FenbeNor.Components.Business.Configs
{
    public enum SysConfName
    {
        LastSubmitDate = 0,
        Periods = 1,
        UserKey = 2,
        LastSendEmailDate = 3,
        SendEmailPeriods = 4,
        SendEmailCount = 5,
        EncryKey = 6,
        WarrantType = 7,
        WarrantOverDate = 8,
        GoodsProviderEncryed = 9,
        CurrentEneryptVersion = 10,
        MailSerialNumber = 11,
        MailServerAddress = 12,
        PhoneServerAccount = 13
    }

}
