/*
 * Writes member groups, members and administrators through the business classes and reads them
 * back with fresh objects, so each check sees what the database stored rather than the object that
 * wrote it. The class runs in the "shop database" collection, so rows it adds stay behind and are
 * found again by name or e-mail. NewMember inserts a member and rereads it by e-mail, and GroupID
 * scans the group list for a name; the tests rely on both.
 */
using System.Data;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using Xunit;

namespace FenbeNor.Tests
{
    /// <summary>
    /// Member groups, their setting string and the rights of administrators, through the
    /// business classes on the shop database.
    /// </summary>
    [Collection("shop database")]
    public class MemberRulesTests
    {
        [Fact]
        public void GroupSettingRoundTripsThroughTheGroupRow()
        {
            UserGroup group = new UserGroup();
            group.Name = "Setting round trip";
            group.Setting.GoodsDiscount = 85;
            group.Setting.MoneySetting = 10;
            group.Setting.JifenSetting = 3;
            Assert.True(group.Insert());

            // GroupID finds the new row by its name, since Insert only answers true or false.
            UserGroup read = new UserGroup(GroupID("Setting round trip"));
            Assert.Equal(85f, read.Setting.GoodsDiscount);
            // MoneySetting 10 and JifenSetting 3 mean 3 points for every 10 yuan, which reads back
            // as 0.3 points a yuan, compared to three decimals.
            Assert.Equal(0.3f, read.Setting.JifenNumber, 3);
            // A setting string that is blank, as in a fresh cookie, gives no discount and no points.
            Assert.Equal(100f, new GroupSetting(" ").GoodsDiscount);
            Assert.Equal(0f, new GroupSetting("").JifenNumber);
        }

        [Fact]
        public void UpgradeGivesPointsByTheGroupAndMovesToTheBetterGroup()
        {
            // Group 1 is changed to give 2 points a yuan, and the expected 210 points below depend
            // on that rate.
            UserGroup start = new UserGroup(1);
            start.Setting.MoneySetting = 1;
            start.Setting.JifenSetting = 2;
            Assert.True(start.Update());

            UserGroup gold = new UserGroup();
            gold.Name = "Gold by points";
            gold.JifenLimit = 150;
            // The spending limit is far above the 100 yuan spent, so the move to this group has to
            // come from the 150-point limit.
            gold.ShoppingMoney = 100000;
            gold.Setting.GoodsDiscount = 90;
            Assert.True(gold.Insert());

            User user = NewMember("upgrade@example.com", "secret");
            user.Upgrade(100);

            User read = new User("upgrade@example.com");
            // A new member starts with 10 points; 100 yuan at 2 points a yuan adds 200.
            Assert.Equal(210, read.Jifen);
            Assert.Equal(GroupID("Gold by points"), read.GroupID);
            Assert.Equal(90f, read.Group.Setting.GoodsDiscount);
        }

        [Fact]
        public void RegisteredPasswordIsCheckedAndATakenEmailIsFound()
        {
            NewMember("member@example.com", "right");
            User user = new User("member@example.com");
            Assert.True(user.ID > 0);
            Assert.True(user.CheckPassWord("right"));
            Assert.False(user.CheckPassWord("wrong"));
            // CheckUser answers true only for an e-mail that no member has yet.
            Assert.False(new User().CheckUser("member@example.com"));
            Assert.True(new User().CheckUser("nobody@example.com"));
        }

        [Fact]
        public void AdministratorRightsComeFromTheStoredRightsString()
        {
            Admin admin = new Admin();
            admin.Name = "clerk";
            admin.SetNewPassword("clerkpass");
            admin.Enabled = true;
            // There is one entry per name in Admin.AuthName, with "1" only at AdminOrder's
            // position, so the reread admin passes that check and fails AdminGood.
            string[] rights = new string[Admin.AuthName.Length];
            for (int i = 0; i < rights.Length; i++)
                rights[i] = i == (int)AuthorityName.AdminOrder ? "1" : "0";
            admin.AuthorityArray = rights;
            Assert.True(admin.Insert());

            Admin read = new Admin("clerk");
            Assert.True(read.CheckPassword("clerkpass"));
            Assert.False(read.CheckPassword("admin"));
            Assert.True(read.CheckAuthority(AuthorityName.AdminOrder));
            Assert.False(read.CheckAuthority(AuthorityName.AdminGood));
            // The system administrator of the seed rows holds every right.
            Admin system = new Admin(1);
            Assert.True(system.CheckPassword("admin"));
            Assert.True(system.CheckAuthority(AuthorityName.AdminDataBase));
        }

        internal static User NewMember(string email, string password)
        {
            // Both e-mail properties get the address, and the member is returned as reread by
            // e-mail, so its ID comes from the stored row.
            User user = new User();
            user.Email = email;
            user.UserEmail = email;
            user.SetNewPassword(password);
            user.LoginCount = 1;
            Assert.True(user.Insert());
            return new User(email);
        }

        static int GroupID(string name)
        {
            // Scans every group row and returns the ID of the first one whose name matches, or 0
            // when none does.
            foreach (DataRow row in new UserGroup().GetAllUserGroupsInfo().Rows)
                if (row["GroupName"].ToString() == name)
                    return (int)row["GroupID"];
            return 0;
        }
    }
}
