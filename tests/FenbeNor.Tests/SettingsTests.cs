using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;
using Xunit;

namespace FenbeNor.Tests
{
    /// <summary>
    /// The shop's settings kept in the Config row, and the filtering that Sit does on text the
    /// code puts into SQL.
    /// </summary>
    [Collection("shop database")]
    public class SettingsTests
    {
        [Fact]
        public void BasicConfigValuesWithSeparatorsRoundTripThroughConfig()
        {
            int waterSize = new WaterMarkConfig().WaterSize;
            BasicConfig basic = new BasicConfig();
            basic.ShopName = "Tea|||and||Cups|";
            basic.Telephone = "010-1234 5678";
            basic.Update();

            BasicConfig read = new BasicConfig();
            Assert.Equal("Tea|||and||Cups|", read.ShopName);
            Assert.Equal("010-1234 5678", read.Telephone);
            Assert.Equal("Tea|||and||Cups|", Config.Current.BasicInfo[FenbeNor.Components.Business.Configs.BasicConfigNames.ShopName]);
            // Values after the changed ones keep their positions.
            Assert.Equal(waterSize, new WaterMarkConfig().WaterSize);
        }

        [Fact]
        public void OtherConfigClosesTheShopAndKeepsTheReason()
        {
            OtherConfig other = new OtherConfig();
            other.ShopOnOff = "0";
            other.OffReason = "Stocktaking";
            other.Update();
            OtherConfig read = new OtherConfig();
            Assert.Equal("0", read.ShopOnOff);
            Assert.Equal("Stocktaking", read.OffReason);
            read.ShopOnOff = "1";
            read.Update();
            Assert.Equal("1", new OtherConfig().ShopOnOff);
        }

        [Fact]
        public void QuotedSearchTextCannotWidenAGoodsSearch()
        {
            Goods goods = new Goods();
            goods.Name = "Filter teapot";
            goods.GoodsNumber = "F-1";
            goods.Insert();

            Assert.Equal(1, new Goods().SearchGoods(-1, "Filter teapot", 10, 1).RecordCount);
            PageDataSource hostile = new Goods().SearchGoods(-1, "%' or GoodsName like '%", 10, 1);
            Assert.Equal(0, hostile.RecordCount);
        }

        [Fact]
        public void NumberChecksAcceptOnlyWhatTheirNamesSay()
        {
            Assert.True(Sit.IsInt("42"));
            Assert.False(Sit.IsInt("4.2"));
            Assert.True(Sit.IsFloat("4.2"));
            Assert.False(Sit.IsNumeric("1;drop table x"));
            Assert.Equal(7, Sit.GetID("7"));
            Assert.Equal(0, Sit.GetID("7 or 1=1"));
            Assert.Equal(-3, Sit.GetID("-3", 5));
            Assert.Equal(5, Sit.GetID("x", 5));
            Assert.Equal("3", Sit.IsNumericForTry("x", 3));
        }
    }
}
