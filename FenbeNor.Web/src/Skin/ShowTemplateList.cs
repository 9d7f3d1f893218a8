/*
 * Renders a repeater of skin-switch links, one for each of the first N entries of
 * TemplateClass.ShowedSkins, where N is worked out from SkinLength, the number of text or image
 * entries, and the number of skins available. Page_Load first stores that count in realSkinLength
 * through GetSkinLength, then InitData copies that many skins into an array and binds SkinList.
 * SkinList_ItemDataBound then fills each item, using the shared index counter to pick the matching
 * entry from the pipe-separated Titles, Texts and Images strings. The index counter has to be
 * reset before each bind so that entries line up from the first item.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	///		SkinList 的摘要说明。
	/// </summary>
    public class ShowTemplateList : FenbeNor.Components.WebBase.CalveLiaControl
	{
        /// <summary>
        /// Its items are expected to hold a HyperLink with ID "SkinItem" and, in image mode, an
        /// Image with ID "SkinImage"; items without SkinItem are left as they are.
        /// </summary>
        protected System.Web.UI.WebControls.Repeater SkinList;
        /// <summary>
        /// A value of 0 means no count was set, so GetSkinLength falls back to the number of text
        /// or image entries.
        /// </summary>
        private int skinLength = 0;
        /// <summary>
        /// Decides whether items show images or text, and which of getImageMaxCount and
        /// getTextMaxCount can return a nonzero count.
        /// </summary>
        private SkinLinkType skinType = SkinLinkType.Text;
        /// <summary>
        /// Tooltips matched to skinTexts or skinImages by position, so entry N belongs to the Nth
        /// item that gets a link.
        /// </summary>
        private string[] titles;
        private string[] skinImages;
        private string[] skinTexts;

        /// <summary>
        /// Set by Page_Load before InitData runs, because InitData uses it as the array size and as
        /// the loop bound.
        /// </summary>
        private int realSkinLength = 0;
        /// <summary>
        /// Position of the next entry to use from the title, text and image arrays; it moves
        /// forward once for each item that gets a link.
        /// </summary>
        private int index = 0;

        public int SkinLength
        {
            get
            {
                return skinLength;
            }
            set
            {
                skinLength = Convert.ToInt32(Sit.GetID(value));  //2004-12-12修改，增强skinLength变量容错
            }
        }
        public string Titles
        {
            get
            {
                // Gives back the stored entries joined with "|"; it returns "" both when nothing
                // was set and when the value set was empty.
                if (titles != null)
                {
                    return string.Join("|", titles);
                }
                else
                {
                    return "";
                }
            }
            set
            {
                // A null value is ignored, so the titles that were set before stay in place.
                if (value != null)
                {
                    // Any "|" splits the value: "a|b" becomes two entries, "|b" an empty first
                    // entry and "b".
                    if (value.IndexOf("|") >= 0)
                    {
                        titles = value.Split('|');
                    }
                    else
                    {
                        // Without a "|" only the first slot is overwritten and later entries from
                        // an earlier split are kept; "a|b|c" followed by "x" leaves {"x","b","c"}.
                        if (titles == null)
                        {
                            titles = new string[1];
                        }
                        titles[0] = value;
                    }
                }
            }
        }

        public SkinLinkType SkinType
        {
            get
            {
                return skinType;
            }
            set
            {
                skinType = value;
            }
        }
        public string Texts
        {
            get
            {
                if (skinTexts != null)
                {
                    return string.Join("|", skinTexts);
                }
                else
                {
                    return "";
                }
            }
            set
            {
                if (value != null)
                {
                    // Works the same way as Titles: a "|" replaces the whole array, while a plain
                    // value overwrites only the first entry.
                    if (value.IndexOf("|") >= 0)
                    {
                        skinTexts = value.Split('|');
                    }
                    else
                    {
                        if (skinTexts == null)
                        {
                            skinTexts = new string[1];
                        }
                        skinTexts[0] = value;
                    }
                }
            }
        }

        public string Images
        {
            get
            {
                if (skinImages != null)
                {
                    return string.Join("|", skinImages);
                }
                else
                {
                    return "";
                }
            }
            set
            {
                // The value is used with no null check here, so callers must pass a string and not
                // null.
                if (value.IndexOf("|") >= 0)
                {
                    skinImages = value.Split('|');
                }
                else
                {
                    if (skinImages == null)
                    {
                        skinImages = new string[1];
                    }
                    skinImages[0] = value;
                }
            }
        }

        #region 内部函数
        /// <summary>
        /// 取得图片链接个数
        /// </summary>
        /// <returns></returns>
        private int getImageMaxCount()
        {
            // Only image mode counts entries; in text mode this returns 0, so only the text count
            // can matter.
            if (this.SkinType == SkinLinkType.Image)
            {
                // Split on "" would give one element, so an empty string is counted as 0 here;
                // "a.gif|b.gif" counts 2 and "|" also counts 2, because empty entries are counted
                // too.
                if (this.Images.Length == 0 && Images.IndexOf("|") < 0)
                {
                    return 0;
                }
                else
                {
                    return this.Images.Split('|').Length;
                }
            }
            return 0;
        }

        /// <summary>
        /// 取得文字链接个数
        /// </summary>
        /// <returns></returns>
        private int getTextMaxCount()
        {
            // Only text mode counts entries; in image mode this returns 0.
            if (this.SkinType == SkinLinkType.Text)
            {
                if (this.Texts.Length == 0 && Texts.IndexOf("|") < 0)
                {
                    return 0;
                }
                else
                {
                    return this.Texts.Split('|').Length;
                }
            }
            return 0;
        }

        /// <summary>
        /// 取得SkinLength的合法值
        /// </summary>
        /// <returns>SkinLength的合法值</returns>
        private int GetSkinLength()
        {

            // At most one of these two counts is nonzero, because each depends on SkinType.
            int textMaxCount = getTextMaxCount();
            int imageMaxCount = getImageMaxCount();
            int skinLength;

            // With no explicit length the entry count is used; for example Texts "a|b|c" gives 3
            // links.
            if (this.SkinLength == 0)
            {
                skinLength = textMaxCount > imageMaxCount ? textMaxCount : imageMaxCount;
            }
            else
            {
                if (this.SkinType == SkinLinkType.Image)
                {
                    // The larger of the two values wins; SkinLength 2 with 5 image entries gives
                    // 5, and SkinLength 6 with 5 entries gives 6.
                    skinLength = this.SkinLength > imageMaxCount ? this.SkinLength : imageMaxCount;
                }
                else
                {
                    skinLength = this.SkinLength > textMaxCount ? this.SkinLength : textMaxCount;
                }
            }

            // Capping the count at the number of skins keeps the copy loop in InitData inside
            // ShowedSkins; 5 wanted with 4 skins gives 4.
            int tempSkinLength = TemplateClass.ShowedSkins.Length;
            if (skinLength > tempSkinLength)
            {
                skinLength = tempSkinLength;
            }
            return skinLength;
        }

        private void InitData()
        {

            // This reset has to come before DataBind so the first bound item uses entry 0 on every
            // load.
            index = 0;  //index 用于控制图片连接与文字链接
            // The array keeps the order of ShowedSkins, so the links follow that order and match
            // the text, image and title entries by position.
            TemplateClass[] skins = new TemplateClass[realSkinLength];

            if (skins == null)
            {
                this.Visible = false;
            }
            for (int i = 0; i < realSkinLength; i++)
            {
                skins[i] = TemplateClass.ShowedSkins[i];
            }

            // DataBind raises SkinList_ItemDataBound for each array element in turn, which is what
            // moves index through the entries.
            SkinList.DataSource = skins;
            SkinList.DataBind();
        }
        #endregion


        #region Web 窗体设计器生成的代码
        /// <summary>
        /// The Load and ItemDataBound handlers are attached here, before the Load event fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SkinList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.SkinList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            // This has to be computed before InitData, which sizes and fills the array from
            // realSkinLength.
            realSkinLength = GetSkinLength();
            InitData();
        }
        private void SkinList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items are skipped and do not move index forward.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // DataItem is one of the TemplateClass objects from the array built in InitData.
                TemplateClass _item = (TemplateClass)e.Item.DataItem;
                HyperLink skinItem = (HyperLink)e.Item.FindControl("SkinItem");
                // If an item has no SkinItem link, it neither gets a link nor uses up an entry.
                if (skinItem != null)
                {
                    // Image mode is used only when Images was set; otherwise the item drops
                    // through to the last branch and shows the skin's Alias.
                    if (this.SkinType == SkinLinkType.Image && skinImages != null)
                    {
                        System.Web.UI.WebControls.Image skinImage = (System.Web.UI.WebControls.Image)e.Item.FindControl("SkinImage");
                        // An image is shown only when an entry exists at this position and is not
                        // empty; otherwise the link shows the Alias as its text.
                        if (skinImage != null && skinImages.Length - 1 >= index && skinImages[index] != "")
                        {
                            skinImage.Visible = true;
                            skinImage.ImageUrl = skinImages[index].ToString();
                            // A title is used only when one exists at this position and is not
                            // empty.
                            if (titles != null && titles.Length - 1 >= index && titles[index].ToString() != "")
                            {
                                skinItem.ToolTip = titles[index].ToString();
                                skinImage.AlternateText = titles[index].ToString();
                            }
                            else
                            {
                                // Falls back to all the titles joined together; with Titles "Red|"
                                // the second item gets the tooltip "Red|".
                                skinItem.ToolTip = this.Titles;
                            }
                        }
                        else
                        {
                            skinItem.Text = _item.Alias.ToString();
                            skinItem.ToolTip = _item.Alias.ToString();
                        }
                    }
                    else if (this.SkinType == SkinLinkType.Text && skinTexts != null)
                    {
                        // A missing or empty text entry at this position makes the link show the
                        // skin's Alias instead.
                        if (skinTexts.Length - 1 >= index && skinTexts[index] != "")
                        {
                            skinItem.Text = skinTexts[index].ToString();
                            if (titles != null && titles.Length - 1 >= index && titles[index].ToString() != "")
                            {
                                skinItem.ToolTip = titles[index].ToString();
                            }
                            else
                            {
                                // With no title at this position, the tooltip repeats the link
                                // text.
                                skinItem.ToolTip = skinTexts[index].ToString();
                            }
                        }
                        else
                        {
                            skinItem.ToolTip = _item.Alias.ToString();
                            skinItem.Text = _item.Alias.ToString();
                        }
                    }
                    else
                    {
                        skinItem.Text = _item.Alias.ToString();
                        skinItem.ToolTip = _item.Alias.ToString();
                    }
                    // The link is relative and goes up two directories; UrlLink builds it from the
                    // skin's Name and the current request path.
                    skinItem.NavigateUrl = "../../" + UrlLink.GetSwitchSkin(_item.Name.ToString(), this.Request.FilePath);
                    // Moving forward only here means the Nth item that gets a link uses entry N-1
                    // of every array.
                    index += 1;
                }
            }
        }
        #endregion

    }
}
