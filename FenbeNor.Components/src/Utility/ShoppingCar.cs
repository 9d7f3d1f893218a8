/*
 * Keeps a shopping cart in browser cookies through the Cookie helper. The ShopCart cookie holds
 * one key per goods id with its count. Goods added with an extend value are marked there with "0"
 * and counted instead in a cookie named after the goods id, with one key per extend value.
 * Deleting and clearing also remove entries from the promotion, discount and giftCertificate
 * cookies. Current builds a new instance on each access and loads the cart's goods ids, which
 * GetGoods passes to Goods.GetShopCartGoods.
 */
using System;
using System.Data;
using System.Data.OleDb;

using System.Web.UI.WebControls;
using FenbeNor.Components.Business;

namespace FenbeNor.Components.Utility
{
    /// <summary>
    /// ShoppingCar 的摘要说明。
    /// </summary>
    public class ShoppingCar
    {
        /// <summary>
        /// 购物车Cookie名称
        /// </summary>
        readonly string cookieName = "ShopCart";
        readonly string consigneeName = "Consignee";
        readonly string cookiePromotion = "promotionGoods";//促销
        readonly string cookieDiscount = "goodsDiscount";//优惠
        readonly string cookieGC = "giftCertificate";//祝福卡

        /// <summary>
        /// Stays null until InitDataFromCookie finds the cart cookie; GetGoods returns null while
        /// it is null.
        /// </summary>
        string[] goodsIDs;

        public static ShoppingCar Current
        {
            get
            {
                ShoppingCar sc = new ShoppingCar();
                sc.InitDataFromCookie();
                return sc;
            }
        }

        public void InitDataFromCookie()
        {
            // A cart cookie that exists but has no keys gives the single id "0", so
            // GetShopCartGoods receives a non-empty array once the cookie exists.
            if (Cookie.GetCookieKey(cookieName) != null)
            {
                goodsIDs = new string[] { "0" };
                if (Cookie.GetCookieKey(cookieName).Length > 0)
                {
                    goodsIDs = Cookie.GetCookieKey(cookieName);
                }
            }
        }

        /// <summary>
        /// 获取商品数量
        /// </summary>
        public int GetGoodsCount()
        {
            // The count comes from the GoodsCount key of the Consignee cookie, not from the cart
            // entries, with "0" passed to Sit.IsNumericForTry alongside the raw value.
            return Convert.ToInt32(Sit.IsNumericForTry(Cookie.GetCookie(consigneeName, "GoodsCount"), "0"));
        }

        /// <summary>
        /// 获取购物车商品列表
        /// </summary>
        public DataTable GetGoods()
        {

            if (goodsIDs != null)
                return Goods.GetShopCartGoods(goodsIDs);
            return null;
        }

        /// <summary>
        /// 删除商品
        /// </summary>
        public void DeleteGoods(int goodsID)
        {
            string goodsStrID = goodsID.ToString();
            int specStr = goodsStrID.IndexOf(",");
            // Deleting a plain goods id removes its cart and discount entries. If it has a
            // promotion entry, only that entry goes; otherwise every promoted goods is removed
            // from both the cart and the promotion cookie.
            if (specStr == -1)
            {
                Cookie.RemoveCookie(cookieName, goodsStrID);
                Cookie.RemoveCookie(cookieDiscount, goodsStrID);
                if (Cookie.GetCookie(cookiePromotion, goodsStrID) != null)
                {
                    Cookie.RemoveCookie(cookiePromotion, goodsStrID);
                }
                else
                {
                    string[] promotioncookieNames = Cookie.GetCookieKey(cookiePromotion);
                    if (promotioncookieNames != null)
                    {
                        for (int i = 0; i < promotioncookieNames.Length; i++)
                        {
                            Cookie.RemoveCookie(cookieName, promotioncookieNames[i]);
                            Cookie.RemoveCookie(cookiePromotion, promotioncookieNames[i]);
                        }
                    }
                }
            }
            else
            {
                // For an "id,extend" value, only that extend key is removed from the cookie named
                // after the goods id.
                string goodsId = goodsStrID.Substring(0, specStr);
                Cookie.RemoveCookie(goodsId, goodsStrID.Substring(specStr + 1));
                if (Sit.Current.Response.Cookies[goodsId].Expires == DateTime.Now.AddDays(-1))
                {
                    Cookie.RemoveCookie(cookieName, goodsId);
                    Cookie.RemoveCookie(cookieDiscount, goodsId);
                    if (Cookie.GetCookie(cookiePromotion, goodsId) != null)
                    {
                        Cookie.RemoveCookie(cookiePromotion, goodsId);
                    }
                    else
                    {
                        string[] promotioncookieNames = Cookie.GetCookieKey(cookiePromotion);
                        if (promotioncookieNames != null)
                        {
                            for (int i = 0; i < promotioncookieNames.Length; i++)
                            {
                                Cookie.RemoveCookie(cookieName, promotioncookieNames[i]);
                                Cookie.RemoveCookie(cookiePromotion, promotioncookieNames[i]);
                            }
                        }
                    }

                }
            }


            // Every deletion clears the giftCertificate cookie, whichever branch ran.
            Cookie.ClearCookie(cookieGC);
        }

        /// <summary>
        /// 购物车添加商品
        /// </summary>
        public void AddGoods(int goodsID, string goodsExtend)
        {
            string goods_id = goodsID.ToString();
            string goods_extend = goodsExtend;
            // An existing count for this goods and extend value is raised by one; Convert.ToInt32
            // throws if the stored value is not numeric.
            string goodsExtend_Count = Cookie.GetCookie(goods_id, goods_extend);
            if (goodsExtend_Count != null)
            {
                Cookie.SetCookie(goods_id, goods_extend, (Convert.ToInt32(goodsExtend_Count) + 1).ToString());
            }
            else
            {
                if (Cookie.GetCookie(cookieName, goods_id) == null)
                {
                    // The cart entry is created with "0" so the goods id is listed in ShopCart
                    // while its counts live in the goods-named cookie; an existing entry is left
                    // as it is.
                    Cookie.SetCookie(cookieName, goods_id, "0");
                }

                Cookie.SetCookie(goods_id, goods_extend, "1");
            }
        }

        /// <summary>
        /// 购物车添加商品
        /// </summary>
        public void AddGoods(int goodsID)
        {
            string goods_id = goodsID.ToString();

            // New goods start at 1 and a repeat add raises the stored count, e.g. "2" becomes "3".
            if (Cookie.GetCookie(cookieName, goods_id) == null)
            {
                Cookie.SetCookie(cookieName, goods_id, "1");
            }
            else
            {
                Cookie.SetCookie(cookieName, goods_id, (Convert.ToInt32(Cookie.GetCookie(cookieName, goods_id)) + 1).ToString());
            }
        }

        /// <summary>
        /// 修改商品数量
        /// </summary>
        public void EditGoodsCount(Repeater goodsListRepeater)
        {
            // Only Item and AlternatingItem rows are read. Each must contain an ImageButton "Del",
            // whose CommandArgument is the goods id or "id,extend", and a TextBox "GoodsCount".
            // The text box value is written as typed, into the goods-named cookie for "id,extend"
            // or into ShopCart otherwise.
            foreach (RepeaterItem rItem in goodsListRepeater.Items)
            {

                if (rItem.ItemType == ListItemType.Item || rItem.ItemType == ListItemType.AlternatingItem)
                {
                    string goodsIDStr = ((ImageButton)rItem.FindControl("Del")).CommandArgument;
                    string goodsCountStr = ((TextBox)rItem.FindControl("GoodsCount")).Text;
                    if (goodsIDStr.IndexOf(",") != -1)
                    {
                        // E.g. "12,red" writes key "red" of cookie "12".
                        string goodsItemID = goodsIDStr.Substring(goodsIDStr.IndexOf(",") + 1);
                        string goodsID = goodsIDStr.Substring(0, goodsIDStr.IndexOf(","));
                        Cookie.SetCookie(goodsID, goodsItemID, goodsCountStr);
                    }
                    else
                    {
                        Cookie.SetCookie(cookieName, goodsIDStr, goodsCountStr);
                    }
                }
            }
        }


        /// <summary>
        /// 清空购物车
        /// </summary>
        public void ClearShoppingCar()
        {
            // Each cart key is a goods id, so clearing the cookie of that name removes its extend
            // counts before the cart cookie itself is cleared.
            string[] promotioncookieNames = Cookie.GetCookieKey(cookieName);
            if (promotioncookieNames != null && promotioncookieNames.Length > 0)
            {
                for (int i = 0; i < promotioncookieNames.Length; i++)
                {
                    Cookie.ClearCookie(promotioncookieNames[i]);
                }
            }


            Cookie.ClearCookie(cookieName);
            Cookie.ClearCookie(cookiePromotion);
            Cookie.ClearCookie(cookieDiscount);
            Cookie.ClearCookie(cookieGC);
        }

    }
}
