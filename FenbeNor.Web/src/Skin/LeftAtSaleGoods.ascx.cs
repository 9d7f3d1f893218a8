/*
 * Renders a short list of on-sale goods in whichever of two Repeaters and one DataList the
 * template declares, plus an RSS link for sale goods. PartialCaching keeps the output for 300
 * seconds and shares it across pages, so InitData and the item handlers run only when the cache is
 * refilled. InitData applies defaults, fetches the rows once and binds the same view to every
 * list. Each data item is then either rendered by a loaded AGood control inside an AGood panel, or
 * bound into a GoodName anchor and an optional GoodsImg link. The frontCountIndex field counts
 * items across all lists, so the first FrontCount items can use FrontShowMode.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// LeftAtSaleGoods 的摘要说明。
	/// </summary>

	[PartialCaching(300,null,null,null,true)]
	public class LeftAtSaleGoods : CalveLiaControl,ILinkStyle,IGoodsList,IListData
	{
		/// <summary>
		/// Any of the three lists may be missing from the template; InitializeComponent checks each
		/// one for null before wiring it.
		/// </summary>
		protected System.Web.UI.WebControls.Repeater GoodList;
		protected System.Web.UI.WebControls.Repeater GoodsRepeater;
		protected System.Web.UI.WebControls.DataList GoodDataList;
		protected System.Web.UI.HtmlControls.HtmlAnchor GoodName;
		protected System.Web.UI.WebControls.HyperLink SaleGoods;
		protected System.Web.UI.WebControls.HyperLink GoodsImg;

		/// <summary>
		/// User control path for the first FrontCount items. It has the same default as showMode,
		/// so the two modes look alike until a skin sets one of them.
		/// </summary>
		private string frontShowMode = "AGood.ascx";
		private bool isBigImage = false;
		private int bigImageMaxWidth = 0;
		/// <summary>
		/// With the default of 1, only the first data item uses FrontShowMode; a value of 0 or less
		/// turns the front mode off.
		/// </summary>
		private int frontCount = 1;
		public string FrontShowMode
		{
			get
			{
				return frontShowMode;
			}
			set
			{
				frontShowMode = value;
			}
		}
		public bool IsBigImage
		{
			get
			{
				return isBigImage;
			}
			set
			{
				isBigImage = value;
			}
		}
		public int BigImageMaxWidth
		{
			get
			{
				return bigImageMaxWidth;
			}
			set
			{
				bigImageMaxWidth = value;
			}
		}
		public int FrontCount
		{
			get
			{
				return frontCount;
			}
			set
			{
				frontCount = value;
			}
		}

		private string showMode = "AGood.ascx";
		public string ShowMode
		{
			get
			{
				return showMode;
			}
			set
			{
				showMode = value;
			}
		}
		private int introTextCount = 20; 

		public int IntroTextCount
		{
			get
			{
				return introTextCount;
			}
			set
			{
				introTextCount = value;
			}
		}

		/// <summary>
		/// A value of 0 means unset, and InitData replaces it with 12. TitleLength shares this
		/// field.
		/// </summary>
		private int subTextCount = 0;
		public int SubTextCount
		{
			get
			{
				return subTextCount;
			}
			set
			{
				subTextCount = value;
			}
		}
		public int TitleLength
		{
			get
			{
				return subTextCount;
			}
			set
			{
				subTextCount = value;
			}
		}

		/// <summary>
		/// A value of 0 means unset and becomes 10 in InitData. ListCount reads and writes this
		/// same value.
		/// </summary>
		private int goodsCount = 0;
		public int GoodsCount
		{
			get
			{
				return goodsCount;
			}
			set
			{
				goodsCount = value;
			}
		}
		public int ListCount
		{
			get
			{
				return GoodsCount;
			}
			set
			{
				GoodsCount=value;
			}
		}

		/// <summary>
		/// When false, the GoodsImg link is left unbound in the fallback path.
		/// </summary>
		private bool showImg = false;
		public bool ShowImg
		{
			get
			{
				return showImg;
			}
			set
			{
				showImg = value;
			}

		}

		#region 页面加载处理
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			InitData();
		}

		private void InitData()
		{
			// Only an exact 0 falls back: titles become 12 characters and the list becomes 10
			// goods. A negative goodsCount is passed on unchanged.
			if(subTextCount == 0)
				subTextCount = 12;
			if(goodsCount == 0)
				goodsCount = 10;

			Goods goods = new Goods();
			// One query feeds every list; dataView is inherited from the base control.
			dataView = goods.GetSaleGoods(goodsCount);
			BinderRepeater(GoodList, dataView);

			BinderRepeater(GoodsRepeater, dataView);
            if (GoodDataList != null)
            {
                GoodDataList.DataSource = dataView;
                GoodDataList.DataBind();
            }

			// RSS link for sale goods of class 0, prefixed with ../../ like the item links.
			BinderHyperLink(SaleGoods,null,"../../"+UrlLink.GetSaleGoodsClassRssLink("0"),true);
		}

		#endregion

		#region 注册组件事件
		
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

			if(GoodList != null)
			{
				GoodList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.GoodList_ItemDataBound);
			}
			if(GoodsRepeater != null)
			{
				GoodsRepeater.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.GoodList_ItemDataBound);
			}
            if (GoodDataList != null)
            {
                GoodDataList.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.GoodDataList_ItemDataBound);
            }
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		#region 创建GoodList控件的ItemDataBound事件
		/// <summary>
		/// Both Repeaters share this handler and therefore share the counter and the scratch
		/// fields.
		/// </summary>
		private void GoodList_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			//绑定每行商品数据项 

			if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{
				System.Web.UI.WebControls.Panel agood = (Panel)e.Item.FindControl("AGood");
				if(agood != null)
				{
					DataRowView _drv = (DataRowView)e.Item.DataItem;
					string _showmode = ShowMode;
					// For example, with FrontCount 2, items at indexes 0 and 1 load FrontShowMode,
					// and items from index 2 onward load ShowMode.
					if(FrontCount>0 && frontCountIndex<FrontCount)
					{
						_showmode = FrontShowMode;
					}
					// The loaded control is cast to AGood, so both mode paths must name controls
					// of that type or the cast throws.
					AGood _agood = (AGood)LoadControl(_showmode);
					_agood.BigImageMaxWidth = BigImageMaxWidth;
					_agood.IsBigImage = IsBigImage;
					_agood.LoadGoodsInfo(_drv);
					_agood.SubTextCount=subTextCount;
					_agood.IntroTextCount = IntroTextCount;
					agood.Controls.Add(_agood);
				}
				else
				{
					drv = (DataRowView)e.Item.DataItem;
					System.Web.UI.HtmlControls.HtmlAnchor temphtmla = (System.Web.UI.HtmlControls.HtmlAnchor)e.Item.FindControl("GoodName");
					// The name is shortened by subTextCount, and the full name is passed as the
					// last argument as well.
					BinderHtmlAnchor(temphtmla,drv["GoodsName"].ToString(),"../../"+UrlLink.GetGoodsLink(drv["GoodsID"].ToString()),subTextCount,true,drv["GoodsName"].ToString());
					// SmallImgUrl may hold several paths separated by |, and only the first is
					// used; for example, a.jpg|b.jpg gives a.jpg. An empty or DBNull value falls
					// back to the default small picture.
					smallImg = drv["SmallImgUrl"].ToString();
					if(smallImg!="")
						smallImg = smallImg.Split('|')[0];
					else
					{
						smallImg = "images/Default_Pic_Small.gif";
					}
					System.Web.UI.WebControls.HyperLink tempimg = (HyperLink)e.Item.FindControl("GoodsImg");
					if(showImg)
					{
						BinderHyperLink(tempimg,"../../"+UrlLink.GetGoodsLink(drv["GoodsID"].ToString()),smallImg,true,"");
					}
				}
				// The counter increases only for data items and is never reset during the request,
				// so a second list on this control continues the first list's count.
				frontCountIndex++;
			}
		}
        #endregion
        #region 创建GoodDataList控件的ItemDataBound事件

        /// <summary>
        /// Runs the same per-item logic as GoodList_ItemDataBound, but for DataList items, and
        /// shares frontCountIndex with it.
        /// </summary>
        private void GoodDataList_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
        {
            //绑定每行商品数据项 

            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                System.Web.UI.WebControls.Panel agood = (Panel)e.Item.FindControl("AGood");
                if (agood != null)
                {
                    DataRowView _drv = (DataRowView)e.Item.DataItem;
                    string _showmode = ShowMode;
                    if (FrontCount > 0 && frontCountIndex < FrontCount)
                    {
                        _showmode = FrontShowMode;
                    }
                    AGood _agood = (AGood)LoadControl(_showmode);
                    _agood.BigImageMaxWidth = BigImageMaxWidth;
                    _agood.IsBigImage = IsBigImage;
                    _agood.LoadGoodsInfo(_drv);
                    _agood.SubTextCount = subTextCount;
                    _agood.IntroTextCount = IntroTextCount;
                    agood.Controls.Add(_agood);
                }
                else
                {
                    drv = (DataRowView)e.Item.DataItem;
                    System.Web.UI.HtmlControls.HtmlAnchor temphtmla = (System.Web.UI.HtmlControls.HtmlAnchor)e.Item.FindControl("GoodName");
                    BinderHtmlAnchor(temphtmla, drv["GoodsName"].ToString(), "../../" + UrlLink.GetGoodsLink(drv["GoodsID"].ToString()), subTextCount, true, drv["GoodsName"].ToString());
                    smallImg = drv["SmallImgUrl"].ToString();
                    if (smallImg != "")
                        smallImg = smallImg.Split('|')[0];
                    else
                    {
                        smallImg = "images/Default_Pic_Small.gif";
                    }
                    System.Web.UI.WebControls.HyperLink tempimg = (HyperLink)e.Item.FindControl("GoodsImg");
                    if (showImg)
                    {
                        BinderHyperLink(tempimg, "../../" + UrlLink.GetGoodsLink(drv["GoodsID"].ToString()), smallImg, true, "");
                    }
                }
                frontCountIndex++;
            }
        }
        #endregion
		/// <summary>
		/// Scratch value that is overwritten for each item in the fallback path.
		/// </summary>
		private string smallImg = "";
		private int frontCountIndex = 0;
    }
}
