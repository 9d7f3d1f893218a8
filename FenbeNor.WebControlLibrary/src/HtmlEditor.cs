/*
 * Renders a browser-side rich text editor as an ASP.NET control and carries its content across
 * postbacks. Render writes script includes, then a skin-specific style block from GetCss, the
 * editor markup from GetEditor and a start-up script from GetScript. Along the way the $ID$,
 * $Location$, $Style$, $Width$, $Height$, $Language$ and $FontBarN$ placeholders are filled in.
 * Boolean toolbar flags kept in ViewState decide which builders run in both GetEditor and
 * GetScript, so markup cells and script entries stay paired by element id. The content posts back
 * through a textarea named with ClientID, which LoadViewState, LoadPostData and the Text getter
 * read from the request form.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Text;

namespace FenbeNor.WebControlLibrary
{
    /// <summary>
    /// Server control that adds no child controls and writes all of its output as strings in
    /// Render. It handles post data and postback events and acts as a naming container. The toolbox
    /// entry inserts an empty HtmlEditor tag, and Text is the property a designer selects first.
    /// </summary>
    [ToolboxData("<{0}:HtmlEditor runat=server></{0}:HtmlEditor>")]
    [DefaultProperty("Text")]

    public class HtmlEditor : System.Web.UI.Control, IPostBackDataHandler, INamingContainer,IPostBackEventHandler
    {
        /// <summary>
        /// Backing copy of the content. Text returns it only when ViewState has no "text" entry.
        /// LoadPostData compares posted data against this field rather than against Text, so the
        /// comparison does not trigger the getter's own form lookup.
        /// </summary>
        private string text = null;
        /// <summary>
        /// True once Text has been set after view state was loaded; the posted value is then no
        /// longer applied on read.
        /// </summary>
        private bool textSet = false;
        /// <summary>
        /// Explicit value of StyleID. It is null until it is assigned or until StyleID is first
        /// read, when it is filled from ClientID. As a plain field it is not carried to the next
        /// request by view state, so an assigned value must be assigned again on each request.
        /// </summary>
        private string styleID = null;

        #region 回发验证
        /// <summary>
        /// Required by IPostBackEventHandler and left empty, so a postback aimed at this control
        /// runs no code and the argument is ignored. Being virtual, a derived control can override
        /// it to react to such a postback.
        /// </summary>
        public virtual void RaisePostBackEvent(string eventArgument)
        {
        }
        /// <summary>
        /// Runs on a postback when the framework restores this control's saved view state, which
        /// happens before post data is processed. The posted textarea content is written first,
        /// then the saved entries are restored, and finally textSet is cleared so that the next
        /// read of Text takes the posted value again.
        /// </summary>
        protected override void LoadViewState(object savedState)

        {
            // Assigning through the Text setter stores the form field keyed by ClientID into both
            // the field and ViewState["text"]. When the request has no such field, null is
            // assigned. The setter also sets textSet, which is undone at the end of this method.
            Text = this.Page.Request.Form[ClientID];
            // At this point the entry holds the value assigned just above, so this copy only keeps
            // the field in step with ViewState. A null posted value skips the copy and leaves the
            // field as the setter left it.
            if (ViewState["text"] != null)
            {
                text = ViewState["text"].ToString();
            }
            // The base class loads the saved entries into ViewState, so a "text" entry saved with
            // the previous response can replace the posted value written above. The text field is
            // not touched by this call and still holds the posted value.
            base.LoadViewState(savedState);
            // Clearing the flag makes the Text getter read Request.Form[ClientID] again on its
            // next call and store that value once more. The posted content therefore wins over the
            // restored view-state entry unless code assigns Text first.
            textSet = false;
        }
        #endregion

        #region IPostBackDataHandler 成员

        /// <summary>
        /// The framework calls this after LoadPostData returns true. It is empty, so a detected
        /// change raises no event. It is virtual so that a derived control can raise one.
        /// </summary>
        public virtual void RaisePostDataChangedEvent()
        {
        }

        /// <summary>
        /// Compares the value posted under postDataKey with the text field. Examples: field "a" and
        /// posted "b" sets Text to "b" and returns true. Field "a" and posted "a" changes nothing
        /// and returns false. A null field sets Text to whatever was posted, even null, and returns
        /// true.
        /// </summary>
        public virtual bool LoadPostData(string postDataKey,
            System.Collections.Specialized.NameValueCollection postCollection)
        {
            // 从浏览器回发的新值：  
            string presentValue = text;
            // 从表单字段中检索当前值：  
            string postedValue = postCollection[postDataKey];
            // The null test comes first because Equals cannot be called on a null field.
            // String.Equals compares ordinally and case-sensitively, so "A" and "a" count as
            // different and the posted value is stored.
            if (presentValue == null || !presentValue.Equals(postedValue))
            {
                // 该值不同：我们认为已更改。  
                // 此控件不维护自己的从  
                // 此方法返回的状态，因此更新状态：  
                Text = postedValue;
                // Returning true tells the framework to call RaisePostDataChangedEvent, which does
                // nothing here. The setter call above has already updated the field and ViewState
                // and set textSet.
                return true;
            }
            // Equal values leave the field, ViewState and textSet untouched.
            return false;
        }
        #endregion

        #region 属性

        /// <summary>
        /// 编辑器的宽
        /// </summary>
        [DescriptionAttribute("宽")]
        [CategoryAttribute("外观")]
        public int Width
        {
            // Editor width in pixels. The first read stores the default as the string "700", while
            // the setter stores an int, so ViewState can hold either type. Convert.ToInt32 reads
            // both the same way, so a fresh control reports 700.
            get
            {
                if (ViewState["Width"] == null)
                {
                    // Writing the default into ViewState on first read means later reads find it
                    // there, and it is saved with view state like any assigned value.
                    ViewState["Width"] = "700";
                }
                // The result feeds the outer-table width of the Office2003 skin in GetCss, the
                // $Width$ of the design iframe and textarea in GetEditor, and the width argument
                // of the script in GetScript. The other skins keep a fixed 600px outer table.
                return Convert.ToInt32(ViewState["Width"]);
            }
            set
            {
                // Any int is accepted, including zero or negative numbers, which reach the markup
                // unchanged; for example -5 becomes "width: -5px".
                ViewState["Width"] = value;
            }
        }

        /// <summary>
        /// 编辑器高
        /// </summary>
        [CategoryAttribute("外观")]
        [DescriptionAttribute("高")]
        public int Height
        {
            // Height in pixels, using the same pattern as Width with a default of "300". GetEditor
            // uses it for the design iframe and the textarea, and GetScript passes it as the
            // script's height argument. The preview iframe keeps its own fixed size.
            get
            {
                if (ViewState["Height"] == null)
                {
                    ViewState["Height"] = "300";
                }
                // Convert.ToInt32 accepts both the string default and an int stored by the setter,
                // so a fresh control reports 300.
                return Convert.ToInt32(ViewState["Height"]);
            }
            set
            {
                // Stored as an int. GetEditor and GetScript turn it back into text with ToString,
                // so 450 becomes "450px" in the styles and 450 in the script arguments.
                ViewState["Height"] = value;
            }
        }

        /// <summary>
        /// 编辑器的语言
        /// </summary>
        [CategoryAttribute("外观")]
        [DescriptionAttribute("语言")]
        public Language Language
        {
            // Defaults to zh_CN, which is stored as the enum itself rather than as a string. The
            // integer value picks the label column in GetReplacedText and is written into the
            // start-up script in place of $Language$; for example, en_US gives column 2 and the
            // number 2.
            get
            {
                if (ViewState["Language"] == null)
                {
                    ViewState["Language"] = Language.zh_CN;
                }
                // The cast expects a Language in ViewState; in the shown code only this getter and
                // the setter write the "Language" key.
                return (Language)ViewState["Language"];
            }
            set
            {
                // A new value affects only output built afterwards, since labels are chosen when
                // the toolbar builders run during Render.
                ViewState["Language"] = value;
            }
        }
        /// <summary>
        /// Plain field, not kept in view state. GetScript reads the field directly, not the
        /// property, and writes it between single quotes as an argument of the editor script. The
        /// value in effect when Render runs is the one used.
        /// </summary>
        private string rootPath = "UploadFile/";
        /// <summary>
        /// 图片的根目录
        /// </summary>
        [DescriptionAttribute("图片根目录")]
        [CategoryAttribute("数据")]
        public string RootPath
        {
            get
            {
                return rootPath;
            }
            set
            {
                // A value set from code lasts only for the current control instance. A value given
                // as a markup attribute is applied again to each new instance.
                rootPath = value;
            }
        }
        /// <summary>
        /// Prefix for every resource URL the control writes; the code always puts a slash after it.
        /// Render uses it for four script includes under /Editor/Images. $Location$ becomes this
        /// value in image paths, so the default ".." with the Office2003 skin gives
        /// "../editor/Office2003/bold.gif".
        /// </summary>
        private string location = "..";
        /// <summary>
        /// 目录
        /// </summary>
        [CategoryAttribute("数据")]
        [DescriptionAttribute("编辑器在的目录，站点目录 如：/Test/Admin eg: ../")]
        public string Location
        {
            get { return location; }
            // Like RootPath, it is a plain field and is not carried by view state.
            set { location = value; }
        }

        /// <summary>
        /// 是否显示用于其他操作的按钮
        /// </summary>
        #region 工具栏按钮
        [DescriptionAttribute("表单操作")]
        [CategoryAttribute("工具栏")]
        public bool OtherOptionBar
        {
            // Toolbar flags are stored as the strings "1" and "0". A missing entry is filled with
            // "1" on first read, so every toolbar is shown by default. Any stored string other
            // than "1" reads as false.
            get
            {

                // Only GetEditor checks this flag. GetScript always appends the six buttons of
                // this toolbar to the editor's button list, whatever the flag says.
                if (ViewState["OtherOptionBar"] == null)
                {
                    ViewState["OtherOptionBar"] = "1";
                }
                if (ViewState["OtherOptionBar"].ToString() == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {
                // The setter writes only "1" or "0", so values written through the property always
                // round-trip exactly.
                if (value)
                {
                    ViewState["OtherOptionBar"] = "1";
                }
                else
                {
                    ViewState["OtherOptionBar"] = "0";
                }
            }
        }

        /// <summary>
        /// 编辑器的样式
        /// </summary>
        [DescriptionAttribute("表单操作")]
        [CategoryAttribute("工具栏")]
        public EditorStyle EditorStyle
        {
            // Defaults to Office2003, stored as the enum. The value selects a style block in
            // GetCss. Its name, via ToString, replaces $Style$ in Render and so becomes the image
            // folder, for example "$Location$/editor/OfficeXP/bold.gif".
            get
            {
                if (ViewState["EditorStyle"] == null)
                {
                    ViewState["EditorStyle"] = EditorStyle.Office2003;
                }
                return (EditorStyle)ViewState["EditorStyle"];
            }
            set
            {
                // An EditorStyle cast from a number outside the four members is stored as given.
                // It matches no case in GetCss, so no style block is written for it.
                ViewState["EditorStyle"] = value;
            }
        }

        /// <summary>
        /// 表单操作
        /// </summary>
        [CategoryAttribute("工具栏")]
        [DescriptionAttribute("表单操作")]
        public bool FormBar
        {
            // Uses the same "1"/"0" storage as OtherOptionBar. When true, GetEditor adds the form
            // toolbar and GetScript adds its seven buttons. Six of those buttons carry a function
            // that sets disabled to the negation of IsInForm().
            get
            {
                if (ViewState["FormBar"] == null)
                {
                    ViewState["FormBar"] = "1";
                }
                if (ViewState["FormBar"].ToString() == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    ViewState["FormBar"] = "1";
                }

                else
                {
                    ViewState["FormBar"] = "0";
                }
            }
        }

        /// <summary>
        /// 表格操作
        /// </summary>
        [CategoryAttribute("工具栏")]
        [DescriptionAttribute("表格操作")]
        public bool TableBar
        {
            // When true, GetEditor adds the table toolbar and GetScript adds its eight buttons.
            // All except InsertTable carry a function that sets disabled from GetNearest('tr') or
            // GetNearest('td').
            get
            {
                if (ViewState["TableBar"] == null)
                {
                    ViewState["TableBar"] = "1";
                }
                if (ViewState["TableBar"].ToString() == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    ViewState["TableBar"] = "1";
                }
                else
                {
                    ViewState["TableBar"] = "0";
                }
            }
        }

        /// <summary>
        /// 插入按钮，如：时间，日期，分隔线
        /// </summary>
        [DescriptionAttribute("插入时间，日期等")]
        [CategoryAttribute("工具栏")]
        public bool InsertBar
        {
            // Controls the rule, date and time toolbar in GetEditor and its three buttons in
            // GetScript. The date and time buttons insert text from the browser's
            // toLocaleDateString and toLocaleTimeString.
            get
            {
                if (ViewState["InsertBar"] == null)
                {
                    ViewState["InsertBar"] = "1";
                }
                if (ViewState["InsertBar"].ToString() == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    ViewState["InsertBar"] = "1";
                }
                else
                {
                    ViewState["InsertBar"] = "0";
                }
            }
        }

        /// <summary>
        /// 特殊字符
        /// </summary>
        [DescriptionAttribute("特殊字符特殊字符")]
        [CategoryAttribute("工具栏")]
        public bool SpecialCharBar
        {
            // Controls the symbols toolbar in GetEditor and three dropdown entries in GetScript's
            // second array. GetScript puts a comma before those entries only when FontBar is also
            // true, because the font dropdowns are the only other members of that array.
            get
            {
                if (ViewState["SpecialCharBar"] == null)
                {
                    ViewState["SpecialCharBar"] = "1";
                }
                if (ViewState["SpecialCharBar"].ToString() == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    ViewState["SpecialCharBar"] = "1";
                }
                else
                {
                    ViewState["SpecialCharBar"] = "0";
                }
            }
        }

        /// <summary>
        /// 对应当前选中文本的操作
        /// </summary>
        [DescriptionAttribute("剪切，复制")]
        [CategoryAttribute("工具栏")]
        public bool OptionBar
        {
            // Controls the cut, copy, paste, undo and print toolbar in GetEditor and its seven
            // buttons in GetScript. Undo and Redo carry functions that set disabled from CanUndo
            // and CanRedo.
            get
            {
                if (ViewState["OptionBar"] == null)
                {
                    ViewState["OptionBar"] = "1";
                }
                if (ViewState["OptionBar"].ToString() == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    ViewState["OptionBar"] = "1";
                }

                else
                {
                    ViewState["OptionBar"] = "0";
                }
            }
        }

        /// <summary>
        /// 换行，缩进等操作
        /// </summary>
        [CategoryAttribute("工具栏")]
        [DescriptionAttribute("文字的加粗，斜体，下划线等，")]
        public bool SnapBar
        {
            // Controls the alignment, list, indent and link toolbar and its eleven script buttons.
            // Unlink's function sets disabled unless GetParentElement returns an a element.
            get
            {

                if (ViewState["SnapBar"] == null)
                {
                    ViewState["SnapBar"] = "1";
                }
                if (ViewState["SnapBar"].ToString() == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {

                if (value)
                {
                    ViewState["SnapBar"] = "1";
                }

                else
                {
                    ViewState["SnapBar"] = "0";
                }
            }
        }

        /// <summary>
        /// 文本选中时快速操作选择
        /// </summary>
        [CategoryAttribute("工具栏")]
        [DescriptionAttribute("文字的加粗，斜体，下划线等，")]
        public bool CommStyleBar
        {
            // Controls the bold, italic and underline toolbar and its seven script buttons. Each
            // of them is only a command name, such as 'bold', with no function of its own.
            get
            {

                if (ViewState["CommStyleBar"] == null)
                {
                    ViewState["CommStyleBar"] = "1";
                }
                if (ViewState["CommStyleBar"].ToString() == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {

                if (value)
                {
                    ViewState["CommStyleBar"] = "1";
                }
                else
                {
                    ViewState["CommStyleBar"] = "0";
                }
            }
        }

        /// <summary>
        /// 字体操作
        /// </summary>
        [DescriptionAttribute("文字的字体、大小、颜色、背景色")]
        [CategoryAttribute("工具栏")]
        public bool FontBar
        {
            // Controls the font toolbar in GetEditor and the five dropdowns in GetScript's second
            // array. The two colour picker buttons of that toolbar are at the head of GetScript's
            // button list whether this flag is true or false.
            get
            {
                if (ViewState["FontBar"] == null)
                {
                    ViewState["FontBar"] = "1";
                }
                if (ViewState["FontBar"].ToString() == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {

                if (value)
                {
                    ViewState["FontBar"] = "1";
                }

                else
                {
                    ViewState["FontBar"] = "0";
                }
            }
        }
        #endregion
        /// <summary>
        /// 编辑内容文字
        /// </summary>

        [Bindable(true),
        DefaultValue(""),
        PersistenceMode(PersistenceMode.EncodedInnerDefaultProperty)]
        public string Text
        {
            // The getter has side effects. When the request's form has a field named ClientID,
            // that value is assigned through the setter on a read, unless Text has already been
            // set since view state was loaded. On a postback, a value set from code is therefore
            // kept.
            get
            {
                // The getter needs Page and Page.Request, so reading Text on a control that has no
                // page throws a NullReferenceException.
                if (!textSet && this.Page.Request.Form[ClientID] != null)
                {
                    // Going through the setter rather than the field sets textSet, so later reads
                    // in the same request skip this lookup and return the stored value.
                    Text = this.Page.Request.Form[ClientID];
                }
                if (ViewState["text"] != null)
                {
                    // The view-state entry takes precedence over the field. After any setter call
                    // both hold the same string, and ToString on a string returns it unchanged.
                    return ViewState["text"].ToString();
                }
                // Reached when nothing non-null was ever stored, for example on a new control with
                // no Text in markup and no posted field. The result is then null, and GetEditor
                // writes an empty textarea.
                return text;
            }
            set
            {
                text = value;
                // Marks the value as set for this request; only LoadViewState clears the flag
                // again.
                textSet = true;

                // Keeping the value in ViewState carries the content to the next postback in the
                // page's view state, in addition to the textarea post.
                ViewState["text"] = text;
            }
        }
        #endregion

        /// <summary>
        /// 实现在页面上呈现控件。
        /// </summary>
        /// <param name="output">到其中写入html标记的HtmlTextWriter</param>
        protected override void Render(System.Web.UI.HtmlTextWriter output)
        {
            // Writes four script includes, then the style block, the editor markup and the
            // start-up script, in that order. The includes must come first because the inline
            // script tests window.FTB_AddEvent as soon as it runs and shows an alert if it is
            // missing. $Style$ and $Location$ are filled here in all three generated parts, and
            // $Language$ in the script as the enum's integer, so en_US gives 2. With Location ".."
            // the first include is "../Editor/Images/FTB-Utility.js".
            output.Write("<script type=\"text/javascript\" src=\"" + Location + "/Editor/Images/FTB-Utility.js\"></script>\r\n"
                    + "<script type=\"text/javascript\" src=\"" + Location + "/Editor/Images/FTB-FreeTextBox.js\"></script>\r\n"
                    + "<script type=\"text/javascript\" src=\"" + Location + "/Editor/Images/FTB-ToolbarItems.js\"></script>\r\n"
                    + "<script type=\"text/javascript\" src=\"" + Location + "/Editor/Images/FTB-Pro.js\"></script>");
            // 输出头部
            output.Write(GetCss().Replace("$Style$", this.EditorStyle.ToString()).Replace("$Location$", Location));
            //// 输出编辑器
            output.Write(GetEditor().Replace("$Style$", this.EditorStyle.ToString()).Replace("$Location$", Location));
            //// 输出脚本
            output.Write(GetScript().Replace("$Style$", this.EditorStyle.ToString()).Replace("$Language$", Convert.ToInt32(this.Language).ToString()).Replace("$Location$", Location));
        }

        /// <summary>
        /// 用于设置编辑器工具栏的ID，必须唯一。编辑时添加编辑器时已经自动添加，可在编辑器属性中编辑。
        /// </summary>
        public string StyleID
        {
            // Falls back to ClientID on first read and caches it in the field, so a later change
            // of ClientID is not picked up. The value is inserted unescaped into element ids, CSS
            // class names and a JavaScript string. A value assigned by hand must therefore use
            // only characters valid in all three.
            get
            {
                if (styleID == null)
                {
                    styleID = ClientID;
                }
                return styleID;
            }
            set
            {
                // Assigning null makes the next read fall back to ClientID again.
                styleID = value;
            }
        }

        /// <summary>
        /// 获取编辑器的CSS
        /// </summary>
        /// <returns>获取编辑器的CSSstring</returns>
        protected string GetCss()
        {
            // Builds one style block for the current EditorStyle. Every class is prefixed with
            // $ID$, so two editors with different StyleIDs do not share rules. For StyleID
            // "Editor1" and the default Width, the first Office2003 rule becomes
            // ".Editor1_OuterTable {width: 700px;".
            StringBuilder sb = new StringBuilder();
            // Reading EditorStyle here may store its default in ViewState. A value outside the
            // four cases matches nothing, leaves the builder empty and makes the method return an
            // empty string.
            switch (EditorStyle)
            {
                case EditorStyle.Office2003:
                    // Office2003 is the only skin whose outer-table width follows the Width
                    // property. Toolbar cells from the bar builders start with the class
                    // $ID$_Button_Off_Out defined here. The other _Button_ state classes are not
                    // referenced anywhere in the C# code.
                    sb.Append("<style type=\"text/css\">\r\n"
                    + ".$ID$_OuterTable {width: " + Width + "px;"
                    + "background-color: #9EBEF5;}\r\n"
                    + "#$ID$_toolbarArea select {margin: 0px;padding: 0px;font: 11px Tahoma,Verdana,sans-serif;}\r\n"
                    + ".$ID$_HtmlBox {scroll: auto;font-family: Courier New, Courier;padding: 4px;border: 1px solid #808080;}\r\n"
                    + ".$ID$_DesignBox {background-color: #FFFFFF;border: 0;frameBorder: 0;border-right: 1px solid #808080;"
                    + "border-left: 1px solid #808080;border-top: 1px solid #808080;border-bottom: 1px solid #808080;}\r\n"
                    + ".$ID$_DesignBox body {background-color: black;}\r\n"
                    + ".$ID$_Toolbar {margin-bottom: 1px;margin-right: 2px;float: left;}\r\n"
                    + ".$ID$_Button_Off_Out {padding: 1px;background-color: transparent;}\r\n"
                    + ".$ID$_Button_Off_Over {padding: 0px;border-top: 1px solid #000080;border-left: 1px solid #000080;"
                    + "border-right: 1px solid #000080;border-bottom: 1px solid #000080;background-color: #FFF4CC;"
                    + "filter: progid:DXImageTransform.Microsoft.Gradient(GradientType=0, StartColorStr='#FFFFF4CC', EndColorStr='#FFFFD091');}\r\n"
                    + ".$ID$_Button_On_Out {padding: 0px;border-top: 1px solid #000080;border-left: 1px solid #000080;"
                    + "border-right: 1px solid #000080;border-bottom: 1px solid #000080;background-color: #FFD58C;"
                    + "filter: progid:DXImageTransform.Microsoft.Gradient(GradientType=0, StartColorStr='#FFFFD58C', EndColorStr='#FFFFAD55');}\r\n"
                    + ".$ID$_Button_On_Over {padding: 0px;border-top: 1px solid #000080;border-left: 1px solid #000080;"
                    + "border-right: 1px solid #000080;border-bottom: 1px solid #000080;background-color: #FE914E;"
                    + "filter: progid:DXImageTransform.Microsoft.Gradient(GradientType=0, StartColorStr='#FFFE914E', EndColorStr='#FFFFD38E');}\r\n"
                    + ".$ID$_Button_On_Down {padding: 0px;border-top: 1px solid #000080;border-left: 1px solid #000080;"
                    + "border-right: 1px solid #000080;border-bottom: 1px solid #000080;background-color: #FE914E;"
                    + "filter: progid:DXImageTransform.Microsoft.Gradient(GradientType=0, StartColorStr='#FFFE914E', EndColorStr='#FFFFD38E');}\r\n"
                    + ".$ID$_Button_Off_Down {padding: 0px;border-top: 1px solid #000080;border-left: 1px solid #000080;"
                    + "border-right: 1px solid #000080;border-bottom: 1px solid #000080;background-color: #FE914E;"
                    + "filter: progid:DXImageTransform.Microsoft.Gradient(GradientType=0, StartColorStr='#FFFE914E', EndColorStr='#FFFFD38E');}\r\n"
                    + ".$ID$_Button_On_Up {padding: 0px;border-top: 1px solid #000080;border-left: 1px solid #000080;"
                    + "border-right: 1px solid #000080;border-bottom: 1px solid #000080;background-color: #FE914E;"
                    + "filter: progid:DXImageTransform.Microsoft.Gradient(GradientType=0, StartColorStr='#FFFFD58C', EndColorStr='#FFFFAD55');}\r\n"
                    + ".$ID$_Button_Off_Up {padding: 0px;border-top: 1px solid #000080;border-left: 1px solid #000080;"
                    + "border-right: 1px solid #000080;border-bottom: 1px solid #000080;background-color: #FE914E;"
                    + "filter: progid:DXImageTransform.Microsoft.Gradient(GradientType=0, StartColorStr='#FFFFD58C', EndColorStr='#FFFFAD55');}\r\n"
                    + ".$ID$_StartTabOn {font: 10pt MS Sans Serif;padding: 1px;border-left: 1px solid #81A9E2;border-right: 1px solid #FFFFFF;"
                    + "border-top: 1px solid #808080;border-bottom: 1px solid #81A9E2;background-color: #81A9E2;}\r\n"
                    + ".$ID$_StartTabOff {font: 10pt MS Sans Serif;padding:1px;border-left: 1px solid #81A9E2;border-right: 1px solid #808080;"
                    + "border-top: 1px solid #808080;border-bottom: 1px solid #81A9E2;background-color: #81A9E2;}\r\n"
                    + ".$ID$_TabOn {font: 8pt MS Sans Serif;padding:1px;padding-left:5px;padding-right:5px;border-left: 1px solid #FFFFFF;"
                    + "border-right: 1px solid #808080;border-top: 1px solid #9EBEF5;border-bottom: 1px solid #808080;background-color: #9EBEF5;cursor:hand;}\r\n"
                    + ".$ID$_TabOffRight {font: 8pt MS Sans Serif;padding:1px;padding-left:5px;padding-right:5px;border-left: 1px solid #808080;"
                    + "border-right: 1px solid #808080;border-top: 1px solid #808080;border-bottom: 1px solid #81A9E2;background-color: #81A9E2;cursor:hand;}\r\n"
                    + ".$ID$_TabOffLeft {font: 8pt MS Sans Serif;padding:1px;padding-left:5px;padding-right:5px;"
                    + "border-left: 1px solid #808080;border-right: 1px solid #FFFFFF;border-top: 1px solid #808080;border-bottom: 1px solid #9EBEF5;background-color: #81A9E2;}\r\n"
                    + ".$ID$_EndTab {font: 10pt MS Sans Serif;width: 100%;padding:1px;border-left: 1px solid #81A9E2;border-right: 1px solid #81A9E2;border-top: 1px solid #808080;border-bottom: 1px solid #81A9E2;background-color: #81A9E2;}\r\n"
                    + ".$ID$_AncestorArea {margin-left: 4px;}\r\n"
                    + ".$ID$_AncestorArea a {padding: 1px;margin-left: 2px;margin-right: 2px;border: 1px solid #808080;color: #000;font-family: arial;font-size: 11px;}\r\n"
                    + ".$ID$_AncestorArea a:link, .$ID$_AncestorArea a:visited, .$ID$_AncestorArea a:active {background-color: transparent;text-decoration: none;}\r\n"
                    + ".$ID$_AncestorArea a:hover {text-decoration: none;background-color: #316AC5;border: 1px solid #fff;color:#fff;}\r\n"
                    + "</style>");
                    // Each case appends exactly one style block and then leaves the switch.
                    break;
                case EditorStyle.Office2000:
                    // Office2000 fixes the outer table at 600px whatever Width is, while GetEditor
                    // still sizes the iframe and textarea by Width. With the default 700 the two
                    // widths therefore differ.
                    sb.Append("<style type=\"text/css\">\r\n"
                    + ".$ID$_OuterTable {width: 600px;background-color: #D4D0C8;}\r\n"
                    + "#$ID$_toolbarArea select {margin: 0px;padding: 0px;font: 11px Tahoma,Verdana,sans-serif;}\r\n"
                    + ".$ID$_HtmlBox {scroll: auto;font-family: Courier New, Courier;padding: 4px;"
                    + "border-right: 1px solid #808080;border-left: 1px solid #808080;border-top: 1px solid #808080;border-bottom: 1px solid #808080;}\r\n"
                    + ".$ID$_DesignBox {background-color: #FFFFFF;border: 0;frameBorder: 0;border-right: 1px solid #808080;border-left: 1px solid #808080;"
                    + "border-top: 1px solid #808080;border-bottom: 1px solid #808080;}\r\n"
                    + ".$ID$_DesignBox body {background-color: black;}"
                    + ".$ID$_Toolbar {margin-bottom: 1px;margin-right: 2px;float: left;}"
                    + ".$ID$_Button_Off_Out {padding: 1px;background-color: transparent;}"
                    + ".$ID$_Button_Off_Over {padding: px;border-top: 1px solid #FFFFFF;border-left: 1px solid #FFFFFF;border-right: 1px solid #808080;border-bottom: 1px solid #808080;"
                    + "background-color: #D4D0C8;}"
                    + ".$ID$_Button_On_Out {padding: 0px;border-top: 1px solid #808080;border-left: 1px solid #808080;border-right: 1px solid #808080;border-bottom: 1px solid #808080;"
                    + "background-color: transparent;}"
                    + ".$ID$_Button_On_Over {padding: 0px;border-top: 1px solid #FFFFFF;border-left: 1px solid #FFFFFF;border-right: 1px solid #808080;border-bottom: 1px solid #808080;"
                    + "background-color: #D4D0C8;}"
                    + ".$ID$_Button_On_Down {padding: 0px;border-top: 1px solid #FFFFFF;border-left: 1px solid #FFFFFF;border-right: 1px solid #808080;border-bottom: 1px solid #808080;"
                    + "background-color: #D4D0C8;}"
                    + ".$ID$_Button_Off_Down {padding: 0px;border-top: 1px solid #808080;border-left: 1px solid #808080;border-right: 1px solid #808080;border-bottom: 1px solid #808080;"
                    + "background-color: transparent;}"
                    + ".$ID$_Button_On_Up {padding: 0px;border-top: 1px solid #000080;border-left: 1px solid #000080;border-right: 1px solid #000080;border-bottom: 1px solid #000080;"
                    + "background-color: #BBB;}"
                    + ".$ID$_Button_Off_Up {padding: 0px;border-top: 1px solid #000080;border-left: 1px solid #000080;border-right: 1px solid #000080;border-bottom: 1px solid #000080;"
                    + "background-color: #BBB;}"
                    + ".$ID$_StartTabOn {font: 10pt MS Sans Serif;padding: 1px;border-left: 1px solid #BFBCB6;"
                    + "border-right: 1px solid #FFFFFF;border-top: 1px solid #808080;border-bottom: 1px solid #BFBCB6;background-color: #BFBCB6;}"
                    + ".$ID$_StartTabOff {font: 10pt MS Sans Serif;padding:1px;border-left: 1px solid #BFBCB6;border-right: 1px solid #808080;border-top: 1px solid #808080;"
                    + "border-bottom: 1px solid #BFBCB6;background-color: #BFBCB6;}"
                    + ".$ID$_TabOn {font: 8pt MS Sans Serif;padding:1px;padding-left:5px;padding-right:5px;border-left: 1px solid #FFFFFF;border-right: 1px solid #808080;"
                    + "border-top: 1px solid #D4D0C8;border-bottom: 1px solid #808080;background-color: #D4D0C8;}"
                    + ".$ID$_TabOffRight {font: 8pt MS Sans Serif;padding:1px;padding-left:5px;padding-right:5px;"
                    + "border-left: 1px solid #808080;border-right: 1px solid #808080;border-top: 1px solid #808080;"
                    + "border-bottom: 1px solid #BFBCB6;background-color: #BFBCB6;}"
                    + ".$ID$_TabOffLeft {font: 8pt MS Sans Serif;padding:1px;padding-left:5px;padding-right:5px;"
                    + "border-left: 1px solid #808080;border-right: 1px solid #FFFFFF;border-top: 1px solid #808080;"
                    + "border-bottom: 1px solid #D4D0C8;background-color: #BFBCB6;}"
                    + ".$ID$_EndTab {font: 10pt MS Sans Serif;width: 100%;padding:1px;border-left: 1px solid #BFBCB6;border-right: 1px solid #BFBCB6;border-top: 1px solid #808080;"
                    + "border-bottom: 1px solid #BFBCB6;background-color: #BFBCB6;}"
                    + ".$ID$_AncestorArea {margin-left: 4px;}"
                    + ".$ID$_AncestorArea a {padding: 1px;margin-left: 2px;margin-right: 2px;border: 1px solid #808080;color: #000;font-family: arial;font-size: 11px;}"
                    + ".$ID$_AncestorArea a:link, .$ID$_AncestorArea a:visited, .$ID$_AncestorArea a:active {background-color: transparent;text-decoration: none;}"
                    + ".$ID$_AncestorArea a:hover {text-decoration: none;background-color: #316AC5;border: 1px solid #fff;color:#fff;}"
                    + "</style>");
                    break;
                case EditorStyle.OfficeXP:
                    // OfficeXP keeps the same fixed 600px outer table and the same tab colours as
                    // Office2000. Only the button state rules differ, using blue borders and
                    // blue-grey backgrounds.
                    sb.Append("<style type=\"text/css\">\r\n"
                    + ".$ID$_OuterTable {width: 600px;background-color: #D4D0C8;}\r\n"
                    + "#$ID$_toolbarArea select {margin: 0px;padding: 0px;font: 11px Tahoma,Verdana,sans-serif;}\r\n"
                    + ".$ID$_HtmlBox {scroll: auto;font-family: Courier New, Courier;padding: 4px;"
                    + "border-right: 1px solid #808080;border-left: 1px solid #808080;border-top: 1px solid #808080;border-bottom: 1px solid #808080;}"
                    + ".$ID$_DesignBox {background-color: #FFFFFF;border: 0;frameBorder: 0;border-right: 1px solid #808080;"
                    + "border-left: 1px solid #808080;border-top: 1px solid #808080;border-bottom: 1px solid #808080;}\r\n"
                    + ".$ID$_DesignBox body {background-color: black;}"
                    + ".$ID$_Toolbar {margin-bottom: 1px;margin-right: 2px;float: left;}"
                    + ".$ID$_Button_Off_Out {padding: 1px;background-color: transparent;}"
                    + ".$ID$_Button_Off_Over {padding: 0px;border-top: 1px solid #3169C6;border-left: 1px solid #3169C6;border-right: 1px solid #3169C6;"
                    + "border-bottom: 1px solid #3169C6;background-color: #B5BDD6;}"
                    + ".$ID$_Button_On_Out {padding: 0px;border-top: 1px solid #3169C6;border-left: 1px solid #3169C6;border-right: 1px solid #3169C6;"
                    + "border-bottom: 1px solid #3169C6;background-color: #D6D6DE;}"
                    + ".$ID$_Button_On_Over {padding: 0px;border-top: 1px solid #3169C6;border-left: 1px solid #3169C6;border-right: 1px solid #3169C6;"
                    + "border-bottom: 1px solid #3169C6;background-color: #8494B5;}"
                    + ".$ID$_Button_On_Down {padding: 0px;border-top: 1px solid #3169C6;border-left: 1px solid #3169C6;border-right: 1px solid #3169C6;"
                    + "border-bottom: 1px solid #3169C6;background-color: #8494B5;}"
                    + ".$ID$_Button_Off_Down {padding: 0px;border-top: 1px solid #3169C6;border-left: 1px solid #3169C6;border-right: 1px solid #3169C6;"
                    + "border-bottom: 1px solid #3169C6;background-color: #8494B5;}"
                    + ".$ID$_Button_On_Up {padding: 0px;border-top: 1px solid #000080;border-left: 1px solid #000080;border-right: 1px solid #000080;"
                    + "border-bottom: 1px solid #000080;background-color: #BBB;}"
                    + ".$ID$_Button_Off_Up {padding: 0px;border-top: 1px solid #000080;border-left: 1px solid #000080;border-right: 1px solid #000080;"
                    + "border-bottom: 1px solid #000080;background-color: #BBB;}"
                    + ".$ID$_StartTabOn {font: 10pt MS Sans Serif;padding: 1px;border-left: 1px solid #BFBCB6;border-right: 1px solid #FFFFFF;border-top: 1px solid #808080;"
                    + "border-bottom: 1px solid #BFBCB6;background-color: #BFBCB6;}"
                    + ".$ID$_StartTabOff {font: 10pt MS Sans Serif;padding:1px;border-left: 1px solid #BFBCB6;"
                    + "border-right: 1px solid #808080;border-top: 1px solid #808080;border-bottom: 1px solid #BFBCB6;background-color: #BFBCB6;}"
                    + ".$ID$_TabOn {font: 8pt MS Sans Serif;padding:1px;padding-left:5px;padding-right:5px;border-left: 1px solid #FFFFFF;"
                    + "border-right: 1px solid #808080;border-top: 1px solid #D4D0C8;border-bottom: 1px solid #808080;"
                    + "background-color: #D4D0C8;}"
                    + ".$ID$_TabOffRight {font: 8pt MS Sans Serif;padding:1px;padding-left:5px;padding-right:5px;"
                    + "border-left: 1px solid #808080;border-right: 1px solid #808080;border-top: 1px solid #808080;border-bottom: 1px solid #BFBCB6;background-color: #BFBCB6;}"
                    + ".$ID$_TabOffLeft {font: 8pt MS Sans Serif;padding:1px;padding-left:5px;padding-right:5px;border-left: 1px solid #808080;"
                    + "border-right: 1px solid #FFFFFF;border-top: 1px solid #808080;border-bottom: 1px solid #D4D0C8;background-color: #BFBCB6;}"
                    + ".$ID$_EndTab {font: 10pt MS Sans Serif;width: 100%;padding:1px;border-left: 1px solid #BFBCB6;border-right: 1px solid #BFBCB6;border-top: 1px solid #808080;"
                    + "border-bottom: 1px solid #BFBCB6;background-color: #BFBCB6;}"
                    + ".$ID$_AncestorArea {margin-left: 4px;}"
                    + ".$ID$_AncestorArea a {padding: 1px;margin-left: 2px;margin-right: 2px;border: 1px solid #808080;color: #000;font-family: arial;font-size: 11px;}"
                    + ".$ID$_AncestorArea a:link, .$ID$_AncestorArea a:visited, .$ID$_AncestorArea a:active {background-color: transparent;text-decoration: none;}"
                    + ".$ID$_AncestorArea a:hover {text-decoration: none;background-color: #316AC5;border: 1px solid #fff;color:#fff;}"
                    + "</style>");
                    break;
                // This skin draws button states with images under an Office_Mac folder, named with
                // the $Location$ placeholder. Only $ID$ is replaced in this method, and Render
                // replaces $Style$ and $Location$.
                case EditorStyle.Office_Mac:
                    // In this skin every button state class except _Button_Off_Out sets a
                    // background image. Five of those classes share the on.over image.
                    sb.Append("<style type=\"text/css\">\r\n"
                    + ".$ID$_OuterTable {width: 600px;background-color: #E0DEDD;}"
                    + "#$ID$_toolbarArea select {margin: 0px;padding: 0px;font: 11px Tahoma,Verdana,sans-serif;}"
                    + ".$ID$_HtmlBox {scroll: auto;font-family: Courier New, Courier;padding: 4px;"
                    + "border-right: 1px solid #808080;border-left: 1px solid #808080;border-top: 1px solid #808080;border-bottom: 1px solid #808080;}"
                    + ".$ID$_DesignBox {background-color: #FFFFFF;border: 0; frameBorder: 0; border-right: 1px solid #808080;border-left: 1px solid #808080;border-top: 1px solid #808080;border-bottom: 1px solid #808080;}"
                    + ".$ID$_DesignBox body {background-color: black;}"
                    + ".$ID$_Toolbar {margin-bottom: 1px;margin-right: 2px;float: left;}"
                    + ".$ID$_Button_Off_Out {padding: 1px; background-color: transparent;}"
                    + ".$ID$_Button_Off_Over {padding: 1px; background-color: transparent;background-image: url($Location$/editor/Office_Mac/toolbarbuttoncss.off.over.gif);}"
                    + ".$ID$_Button_On_Out {padding: 1px; background-color: transparent;background-image: url($Location$/editor/Office_Mac/toolbarbuttoncss.on.out.gif);}"
                    + ".$ID$_Button_On_Over {padding: 1px; background-color: transparent;background-image: url($Location$/editor/Office_Mac/toolbarbuttoncss.on.over.gif);}"
                    + ".$ID$_Button_On_Down {padding: 1px; background-color: transparent;background-image: url($Location$/editor/Office_Mac/toolbarbuttoncss.on.over.gif);}"
                    + ".$ID$_Button_Off_Down {padding: 1px; background-color: transparent;background-image: url($Location$/editor/Office_Mac/toolbarbuttoncss.on.over.gif);}"
                    + ".$ID$_Button_On_Up {padding: 1px; background-color: transparent;background-image: url($Location$/editor/Office_Mac/toolbarbuttoncss.on.over.gif);}"
                    + ".$ID$_Button_Off_Up {padding: 1px; background-color: transparent;background-image: url($Location$/editor/Office_Mac/toolbarbuttoncss.on.over.gif);}"
                    + ".$ID$_StartTabOn {font: 10pt MS Sans Serif;padding: 1px;border-left: 1px solid #CCCCCC;border-right: 1px solid #FFFFFF;"
                    + "border-top: 1px solid #808080;border-bottom: 1px solid #CCCCCC;background-color: #CCCCCC;}"
                    + ".$ID$_StartTabOff {font: 10pt MS Sans Serif;padding:1px;border-left: 1px solid #CCCCCC;border-right: 1px solid #808080;"
                    + "border-top: 1px solid #808080;border-bottom: 1px solid #CCCCCC;background-color: #CCCCCC;}"
                    + ".$ID$_TabOn {font: 8pt MS Sans Serif;padding:1px;padding-left:5px;padding-right:5px;border-left: 1px solid #FFFFFF;border-right: 1px solid #808080;"
                    + "border-top: 1px solid #E0DEDD;border-bottom: 1px solid #808080;background-color: #E0DEDD;}"
                    + ".$ID$_TabOffRight {font: 8pt MS Sans Serif;padding:1px;padding-left:5px;padding-right:5px;border-left: 1px solid #808080;border-right: 1px solid #808080;"
                    + "border-top: 1px solid #808080;border-bottom: 1px solid #CCCCCC;background-color: #CCCCCC;}"
                    + ".$ID$_TabOffLeft {font: 8pt MS Sans Serif;padding:1px;padding-left:5px;padding-right:5px;border-left: 1px solid #808080;"
                    + "border-right: 1px solid #FFFFFF;border-top: 1px solid #808080;border-bottom: 1px solid #E0DEDD;background-color: #CCCCCC;}"
                    + ".$ID$_EndTab {font: 10pt MS Sans Serif;width: 100%;padding:1px;border-left: 1px solid #CCCCCC;border-right: 1px solid #CCCCCC;border-top: 1px solid #808080;"
                    + "border-bottom: 1px solid #CCCCCC;background-color: #CCCCCC;}"
                    + ".$ID$_AncestorArea {margin-left: 4px;}"
                    + ".$ID$_AncestorArea a {padding: 1px;margin-left: 2px;margin-right: 2px;border: 1px solid #808080;"
                    + "color: #000;font-family: arial;font-size: 11px;}"
                    + ".$ID$_AncestorArea a:link, .$ID$_AncestorArea a:visited, .$ID$_AncestorArea a:active {background-color: transparent;"
                    + "text-decoration: none;}"
                    + ".$ID$_AncestorArea a:hover {text-decoration: none;background-color: #316AC5;border: 1px solid #fff;color:#fff;}"
                    + "</style>");
                    // The image folder is written literally as Office_Mac here, which is the same
                    // text that ToString gives for this member, so these paths and the $Style$
                    // paths point to one folder.
                    break;
            }
            // $ID$ is replaced after the switch, so a single replacement covers whichever block
            // was chosen. $Location$ and $Style$ are left in place for Render.
            return sb.ToString().Replace("$ID$", StyleID);
        }

        /// <summary>
        ///  编辑器字体操作
        /// </summary>
        /// <returns>编辑器当前字体操作</returns>
        protected string GetFontBar()
        {
            // Builds the font toolbar: a frame table with start, background and end images around
            // one row of selects and colour picker cells. Each select begins with an option whose
            // empty value carries its caption, taken by index from LanguageText.FontBar.
            StringBuilder sb = new StringBuilder();
            // Placeholder indices follow the LanguageText.FontBar rows: 0 paragraph list, 1 font
            // list, 2 size list, 3 colour list, 4 fore-colour picker title, 5 highlight list, 6
            // back-colour picker title. The select ids end in _Paragraph, _Font, _Size, _Color and
            // _Highlight. GetScript binds those same ids to formatBlock, fontname, fontsize,
            // forecolor and backcolor.
            sb.Append("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" background=\"$Location$/editor/$Style$/toolbar.horizontal.background.gif\">\r\n"
             + "                            <tr>\r\n"
             + "                                <td border=\"0\" unselectable=\"on\">\r\n"
             + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.start.gif\" align=\"center\" /></td>\r\n"
             + "                                <td>\r\n"
             + "                                    <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\">\r\n"
             + "                                        <tr>\r\n"
             + "                                            <td style=\"padding-left: 4px;\" unselectable=\"on\">\r\n"
             + "                                                <select id=\"$ID$_Paragraph\" tabindex=\"-1\">\r\n"
             + "                                                    <option value=\"\">$FontBar0$</option>\r\n"
             + "                                                    <option value=\"<p>\">Normal</option>\r\n"
             + "                                                    <option value=\"<h1>\">Heading 1</option>\r\n"
             + "                                                    <option value=\"<h2>\">Heading 2</option>\r\n"
             + "                                                    <option value=\"<h3>\">Heading 3</option>\r\n"
             + "                                                    <option value=\"<h4>\">Heading 4</option>\r\n"
             + "                                                    <option value=\"<h5>\">Heading 5</option>\r\n"
             + "                                                    <option value=\"<h6>\">Heading 6</option>\r\n"
             + "                                                    <option value=\"<pre>\">Formatted</option>\r\n"
             + "                                                    <option value=\"<address>\">Address</option>\r\n"
             + "                                                </select>\r\n"
             + "                                            </td>\r\n"
             + "                                            <td style=\"padding-left: 4px;\" unselectable=\"on\">\r\n"
             + "                                                <select id=\"$ID$_Font\" tabindex=\"-1\">\r\n"
             + "                                                    <option value=\"\">$FontBar1$</option>\r\n"
             + "													<option value=\"宋体\">宋体</option>\r\n"
             + "                                                    <option value=\"黑体\">黑体</option>\r\n"
             + "													<option value=\"隶书\">隶书</option>\r\n"
             + "                                                    <option value=\"楷体_GB2312\">楷体_GB2312</option>\r\n"
             + "													<option value=\"幼圆\">幼圆</option>\r\n"
             + "                                                    <option value=\"Arial\">Arial</option>\r\n"
             + "                                                    <option value=\"Courier New\">Courier New</option>\r\n"
             + "                                                    <option value=\"Garamond\">Garamond</option>\r\n"
             + "                                                    <option value=\"Georgia\">Georgia</option>\r\n"
             + "                                                    <option value=\"Tahoma\">Tahoma</option>\r\n"
             + "                                                    <option value=\"Times New Roman\">Times</option>\r\n"
             + "                                                    <option value=\"Verdana\">Verdana</option>\r\n"
             + "                                                </select>\r\n"
             + "                                            </td>\r\n"
             + "                                            <td style=\"padding-left: 4px;\" unselectable=\"on\">\r\n"
             + "                                                <select id=\"$ID$_Size\" tabindex=\"-1\">\r\n"
             + "                                                    <option value=\"\">$FontBar2$</option>\r\n"
             + "                                                    <option value=\"1\">1</option>\r\n"
             + "                                                    <option value=\"2\">2</option>\r\n"
             + "                                                    <option value=\"3\">3</option>\r\n"
             + "                                                    <option value=\"4\">4</option>\r\n"
             + "                                                    <option value=\"5\">5</option>\r\n"
             + "                                                    <option value=\"6\">6</option>\r\n"
             + "                                                </select>\r\n"
             + "                                            </td>\r\n"
             + "                                            <td style=\"padding-left: 4px;\" unselectable=\"on\">\r\n"
             + "                                                <select id=\"$ID$_Color\" tabindex=\"-1\">\r\n"
             + "                                                    <option value=\"\">$FontBar3$</option>\r\n"
             + "                                                    <option value=\"#000000\" style=\"background-color: Black; color: #FFFFFF;\">Black</option>\r\n"
             + "                                                    <option value=\"#808080\" style=\"background-color: Gray;\">Gray</option>\r\n"
             + "                                                    <option value=\"#A9A9A9\" style=\"background-color: DarkGray;\">DarkGray</option>\r\n"
             + "                                                    <option value=\"#D3D3D3\" style=\"background-color: LightGrey;\">LightGray</option>\r\n"
             + "                                                    <option value=\"#FFFFFF\" style=\"background-color: White;\">White</option>\r\n"
             + "                                                    <option value=\"#7FFFD4\" style=\"background-color: Aquamarine;\">Aquamarine</option>\r\n"
             + "                                                    <option value=\"#0000FF\" style=\"background-color: Blue;\">Blue</option>\r\n"
             + "                                                    <option value=\"#000080\" style=\"background-color: Navy; color: #FFFFFF;\">Navy</option>\r\n"
             + "                                                    <option value=\"#800080\" style=\"background-color: Purple; color: #FFFFFF;\">Purple</option>\r\n"
             + "                                                    <option value=\"#FF1493\" style=\"background-color: DeepPink;\">DeepPink</option>\r\n"
             + "                                                    <option value=\"#EE82EE\" style=\"background-color: Violet;\">Violet</option>\r\n"
             + "                                                    <option value=\"#FFC0CB\" style=\"background-color: Pink;\">Pink</option>\r\n"
             + "                                                    <option value=\"#006400\" style=\"background-color: DarkGreen; color: #FFFFFF;\">DarkGreen</option>\r\n"
             + "                                                    <option value=\"#008000\" style=\"background-color: Green; color: #FFFFFF;\">Green</option>\r\n"
             + "                                                    <option value=\"#9ACD32\" style=\"background-color: YellowGreen;\">YellowGreen</option>\r\n"
             + "                                                    <option value=\"#FFFF00\" style=\"background-color: Yellow;\">Yellow</option>\r\n"
             + "                                                    <option value=\"#FFA500\" style=\"background-color: Orange;\">Orange</option>\r\n"
             + "                                                    <option value=\"#FF0000\" style=\"background-color: Red;\">Red</option>\r\n"
             + "                                                    <option value=\"#A52A2A\" style=\"background-color: Brown;\">Brown</option>\r\n"
             + "                                                    <option value=\"#DEB887\" style=\"background-color: BurlyWood;\">BurlyWood</option>\r\n"
             + "                                                    <option value=\"#F5F5DC\" style=\"background-color: Beige;\">Beige</option>\r\n"
             + "                                                </select>\r\n"
             + "                                            </td>\r\n"
             + "                                            <td id=\"$ID$_FontForeColorPicker\" class=\"$ID$_Button_Off_Out\">\r\n"
             + "                                                <img src=\"$Location$/editor/$Style$/fontforecolorpicker.gif\" border=\"0\" title=\"$FontBar4$\"\r\n"
             + "                                                    unselectable=\"on\" width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\"\r\n"
             + "                                                    align=\"center\" /></td>\r\n"
             + "                                            <td style=\"padding-left: 4px;\" unselectable=\"on\">\r\n"
             + "                                                <select id=\"$ID$_Highlight\" tabindex=\"-1\">\r\n"
             + "                                                    <option value=\"\">$FontBar5$</option>\r\n"
             + "                                                    <option value=\"#000000\" style=\"background-color: Black; color: #FFFFFF;\">Black</option>\r\n"
             + "                                                    <option value=\"#808080\" style=\"background-color: Gray;\">Gray</option>\r\n"
             + "                                                    <option value=\"#A9A9A9\" style=\"background-color: DarkGray;\">DarkGray</option>\r\n"
             + "                                                    <option value=\"#D3D3D3\" style=\"background-color: LightGrey;\">LightGray</option>\r\n"
             + "                                                    <option value=\"#FFFFFF\" style=\"background-color: White;\">White</option>\r\n"
             + "                                                    <option value=\"#7FFFD4\" style=\"background-color: Aquamarine;\">Aquamarine</option>\r\n"
             + "                                                    <option value=\"#0000FF\" style=\"background-color: Blue;\">Blue</option>\r\n"
             + "                                                    <option value=\"#000080\" style=\"background-color: Navy; color: #FFFFFF;\">Navy</option>\r\n"
             + "                                                    <option value=\"#800080\" style=\"background-color: Purple; color: #FFFFFF;\">Purple</option>\r\n"
             + "                                                    <option value=\"#FF1493\" style=\"background-color: DeepPink;\">DeepPink</option>\r\n"
             + "                                                    <option value=\"#EE82EE\" style=\"background-color: Violet;\">Violet</option>\r\n"
             + "                                                    <option value=\"#FFC0CB\" style=\"background-color: Pink;\">Pink</option>\r\n"
             + "                                                    <option value=\"#006400\" style=\"background-color: DarkGreen; color: #FFFFFF;\">DarkGreen</option>\r\n"
             + "                                                    <option value=\"#008000\" style=\"background-color: Green; color: #FFFFFF;\">Green</option>\r\n"
             + "                                                    <option value=\"#9ACD32\" style=\"background-color: YellowGreen;\">YellowGreen</option>\r\n"
             + "                                                    <option value=\"#FFFF00\" style=\"background-color: Yellow;\">Yellow</option>\r\n"
             + "                                                    <option value=\"#FFA500\" style=\"background-color: Orange;\">Orange</option>\r\n"
             + "                                                    <option value=\"#FF0000\" style=\"background-color: Red;\">Red</option>\r\n"
             + "                                                    <option value=\"#A52A2A\" style=\"background-color: Brown;\">Brown</option>\r\n"
             + "                                                    <option value=\"#DEB887\" style=\"background-color: BurlyWood;\">BurlyWood</option>\r\n"
             + "                                                    <option value=\"#F5F5DC\" style=\"background-color: Beige;\">Beige</option>\r\n"
             + "                                                </select>\r\n"
             + "                                            </td>\r\n"
             + "                                            <td id=\"$ID$_FontBackColorPicker\" class=\"$ID$_Button_Off_Out\">\r\n"
             + "                                                <img src=\"$Location$/editor/$Style$/fontbackcolorpicker.gif\" border=\"0\" title=\"$FontBar6$\"\r\n"
             + "                                                    unselectable=\"on\" width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\"\r\n"
             + "                                                    align=\"center\" /></td>\r\n"
             + "                                        </tr>\r\n"
             + "                                    </table>\r\n"
             + "                                </td>\r\n"
             + "                                <td>\r\n"
             + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.end.gif\" border=\"0\" unselectable=\"on\" align=\"center\" /></td>\r\n"
             + "                            </tr>\r\n"
             + "                        </table>");
            string re = sb.ToString();
            // GetReplacedText fills the seven labels, $ID$ and $Location$. $Style$ stays in the
            // image paths until Render replaces it.
            re = GetReplacedText(re, LanguageText.FontBar);
            return re;
        }

        /// <summary>
        /// 获取编辑器基本样式操作
        /// </summary>
        /// <returns>编辑器基本样式操作</returns>
        public string GetCommStyleBar()
        {
            // Seven buttons in one toolbar frame. Each cell id, from $ID$_Bold to
            // $ID$_RemoveAllFormatting, must match the id GetScript passes to FTB_Button, so
            // renaming one means renaming both.
            StringBuilder sb = new StringBuilder();
            // Images load from $Location$/editor/$Style$/, so every skin folder needs files such
            // as bold.gif and italic.gif. Title placeholders $FontBar0$ to $FontBar6$ take the
            // LanguageText.CommStyleBar row with the same index; row 2, for example, titles
            // Underline.
            sb.Append("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" background=\"$Location$/editor/$Style$/toolbar.horizontal.background.gif\">\r\n"
            + "                            <tr>\r\n"
            + "                                <td border=\"0\" unselectable=\"on\">\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.start.gif\" align=\"center\" /></td>\r\n"
            + "                                <td>\r\n"
            + "                                    <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\">\r\n"
            + "                                        <tr>\r\n"
            + "                                            <td id=\"$ID$_Bold\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/bold.gif\" border=\"0\" title=\"$FontBar0$\" unselectable=\"on\" width=\"21\"\r\n"
            + "                                                    height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_Italic\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/italic.gif\" border=\"0\" title=\"$FontBar1$\" unselectable=\"on\" width=\"21\"\r\n"
            + "                                                    height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_Underline\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/underline.gif\" border=\"0\" title=\"$FontBar2$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_StrikeThrough\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/strikethrough.gif\" border=\"0\" title=\"$FontBar3$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_SuperScript\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/superscript.gif\" border=\"0\" title=\"$FontBar4$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_SubScript\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/subscript.gif\" border=\"0\" title=\"$FontBar5$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_RemoveAllFormatting\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/removeformat.gif\" border=\"0\" title=\"$FontBar6$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                        </tr>\r\n"
            + "                                    </table>\r\n"
            + "                                </td>\r\n"
            + "                                <td>\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.end.gif\" border=\"0\" unselectable=\"on\" align=\"center\" /></td>\r\n"
            + "                            </tr>\r\n"
            + "                        </table>");

            // With Language en_US, "$FontBar4$" takes the third entry of CommStyleBar row 4, which
            // is "Suffix".
            string re = GetReplacedText(sb.ToString(), LanguageText.CommStyleBar);
            
            return re;
        }

        /// <summary>
        /// 获取编辑器快捷栏
        /// </summary>
        /// <returns>编辑器快捷栏</returns>
        public string GetSnapBar()
        {
            // Eleven buttons in three groups divided by separator images. The first group holds
            // four alignments. The second holds bulleted list, numbered list, indent and outdent.
            // The third holds link, unlink and insert image.
            StringBuilder sb = new StringBuilder();
            // Placeholders run from $FontBar0$ to $FontBar10$. The trailing $ matters:
            // "$FontBar10$" does not contain "$FontBar1$", so replacing the second label leaves
            // the eleventh title intact.
            sb.Append("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" background=\"$Location$/editor/$Style$/toolbar.horizontal.background.gif\">\r\n"
            + "                            <tr>\r\n"
            + "                                <td border=\"0\" unselectable=\"on\">\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.start.gif\" align=\"center\" /></td>\r\n"
            + "                                <td>\r\n"
            + "                                    <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\">\r\n"
            + "                                        <tr>\r\n"
            + "                                            <td id=\"$ID$_JustifyLeft\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/justifyleft.gif\" border=\"0\" title=\"$FontBar0$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_JustifyRight\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/justifyright.gif\" border=\"0\" title=\"$FontBar1$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_JustifyCenter\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/justifycenter.gif\" border=\"0\" title=\"$FontBar2$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_JustifyFull\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/justifyfull.gif\" border=\"0\" title=\"$FontBar3$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td>\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/separator.horizontal.gif\" border=\"0\" unselectable=\"on\"></td>\r\n"
            + "                                            <td id=\"$ID$_BulletedList\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/bulletedlist.gif\" border=\"0\" title=\"$FontBar4$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_NumberedList\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/numberedlist.gif\" border=\"0\" title=\"$FontBar5$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_Indent\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/indent.gif\" border=\"0\" title=\"$FontBar6$\" unselectable=\"on\" width=\"21\"\r\n"
            + "                                                    height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_Outdent\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/outdent.gif\" border=\"0\" title=\"$FontBar7$\" unselectable=\"on\" width=\"21\"\r\n"
            + "                                                    height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td>\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/separator.horizontal.gif\" border=\"0\" unselectable=\"on\"></td>\r\n"
            + "                                            <td id=\"$ID$_CreateLink\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/createlink.gif\" border=\"0\" title=\"$FontBar8$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_Unlink\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/unlink.gif\" border=\"0\" title=\"$FontBar9$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_InsertImage\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/insertimage.gif\" border=\"0\" title=\"$FontBar10$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                        </tr>\r\n"
            + "                                    </table>\r\n"
            + "                                </td>\r\n"
            + "                                <td>\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.end.gif\" border=\"0\" unselectable=\"on\" align=\"center\" /></td>\r\n"
            + "                            </tr>\r\n"
            + "                        </table>");
            // LanguageText.SnapBar has exactly eleven rows, one per placeholder. With one row
            // fewer, the last title would stay as the literal "$FontBar10$".
            string re = GetReplacedText(sb.ToString(), LanguageText.SnapBar);
            
            return re;
        }

        /// <summary>
        /// 获取其他操作栏
        /// </summary>
        /// <returns>其他操作栏</returns>
        public string GetOptionBar()
        {
            // Seven buttons: cut, copy, paste and delete, then a separator, then undo, redo and
            // print. Ids such as $ID$_Undo are the ones GetScript registers when OptionBar is
            // true.
            StringBuilder sb = new StringBuilder();
            sb.Append("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" background=\"$Location$/editor/$Style$/toolbar.horizontal.background.gif\">\r\n"
            + "                            <tr>\r\n"
            + "                                <td border=\"0\" unselectable=\"on\">\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.start.gif\" align=\"center\" /></td>\r\n"
            + "                                <td>\r\n"
            + "                                    <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\">\r\n"
            + "                                        <tr>\r\n"
            + "                                            <td id=\"$ID$_Cut\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/cut.gif\" border=\"0\" title=\"$FontBar0$\" unselectable=\"on\" width=\"21\"\r\n"
            + "                                                    height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_Copy\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/copy.gif\" border=\"0\" title=\"$FontBar1$\" unselectable=\"on\" width=\"21\"\r\n"
            + "                                                    height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_Paste\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/paste.gif\" border=\"0\" title=\"$FontBar2$\" unselectable=\"on\" width=\"21\"\r\n"
            + "                                                    height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_Delete\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/delete.gif\" border=\"0\" title=\"$FontBar3$\" unselectable=\"on\" width=\"21\"\r\n"
            + "                                                    height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td>\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/separator.horizontal.gif\" border=\"0\" unselectable=\"on\"></td>\r\n"
            + "                                            <td id=\"$ID$_Undo\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/undo.gif\" border=\"0\" title=\"$FontBar4$\" unselectable=\"on\" width=\"21\"\r\n"
            + "                                                    height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_Redo\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/redo.gif\" border=\"0\" title=\"$FontBar5$\" unselectable=\"on\" width=\"21\"\r\n"
            + "                                                    height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_Print\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/print.gif\" border=\"0\" title=\"$FontBar6$\" unselectable=\"on\" width=\"21\"\r\n"
            + "                                                    height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                        </tr>\r\n"
            + "                                    </table>\r\n"
            + "                                </td>\r\n"
            + "                                <td>\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.end.gif\" border=\"0\" unselectable=\"on\" align=\"center\" /></td>\r\n"
            + "                            </tr>\r\n"
            + "                        </table>");
            // With Language en_US, "$FontBar4$" becomes source[4][2] from LanguageText.OptionBar,
            // which is "Undo".
            string re = GetReplacedText(sb.ToString(), LanguageText.OptionBar);
            
            return re;
        }

        /// <summary>
        /// 获取编辑器特殊字体操作
        /// </summary>
        /// <returns>编辑器特殊字体操作测量器</returns>
        public string GetSpecialCharBar()
        {
            // Builds a symbols dropdown plus two further dropdowns whose cells are hidden with
            // display:none. The hidden selects still exist in the page, and GetScript registers
            // all three whenever SpecialCharBar is true.
            StringBuilder sb = new StringBuilder();
            // Each symbol option's value is escaped twice, as &amp;#…;, and its caption once. The
            // browser therefore shows the character in the list, while the option's value is the
            // entity reference text itself. GetScript passes that value to InsertHtml.
            sb.Append("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" background=\"$Location$/editor/$Style$/toolbar.horizontal.background.gif\">\r\n"
            + "                            <tr>\r\n"
            + "                                <td border=\"0\" unselectable=\"on\">\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.start.gif\" align=\"center\" /></td>\r\n"
            + "                                <td>\r\n"
            + "                                    <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\">\r\n"
            + "                                        <tr>\r\n"
            + "                                            <td style=\"padding-left: 4px;\" unselectable=\"on\">\r\n"
            + "                                                <select id=\"$ID$_SymbolsMenu\" tabindex=\"-1\">\r\n"
            + "                                                    <option value=\"\">$FontBar0$</option>\r\n"
            + "                                                    <option value=\"&amp;#8364;\">&#8364;</option>\r\n"
            + "                                                    <option value=\"&amp;#162;\">&#162;</option>\r\n"
            + "                                                    <option value=\"&amp;#163;\">&#163;</option>\r\n"
            + "                                                    <option value=\"&amp;#165;\">&#165;</option>\r\n"
            + "                                                    <option value=\"&amp;#167;\">&#167;</option>\r\n"
            + "                                                    <option value=\"&amp;#191;\">&#191;</option>\r\n"
            + "                                                    <option value=\"&amp;#161\">&#161</option>\r\n"
            + "                                                    <option value=\"&amp;#169;\">&#169;</option>\r\n"
            + "                                                    <option value=\"&amp;#174;\">&#174;</option>\r\n"
            + "                                                    <option value=\"&amp;#8482;\">&#8482;</option>\r\n"
            + "                                                    <option value=\"-\">-</option>\r\n"
            + "                                                    <option value=\"&amp;#8211;\">&#8211;</option>\r\n"
            + "                                                    <option value=\"&amp;#8212;\">&#8212;</option>\r\n"
            + "                                                    <option value=\"&amp;#8216;\">&#8216;</option>\r\n"
            + "                                                    <option value=\"&amp;#8217;\">&#8217;</option>\r\n"
            + "                                                    <option value=\"&amp;#8220;\">&#8220;</option>\r\n"
            + "                                                    <option value=\"&amp;#8221;\">&#8221;</option>\r\n"
            + "                                                    <option value=\"&amp;#225;\">&#225;</option>\r\n"
            + "                                                    <option value=\"&amp;#233;\">&#233;</option>\r\n"
            + "                                                    <option value=\"&amp;#237;\">&#237;</option>\r\n"
            + "                                                    <option value=\"&amp;#239;\">&#239;</option>\r\n"
            + "                                                    <option value=\"&amp;#241;\">&#241;</option>\r\n"
            + "                                                    <option value=\"&amp;#243;\">&#243;</option>\r\n"
            + "                                                    <option value=\"&amp;#176;\">&#176;</option>\r\n"
            + "                                                    <option value=\"&amp;#183;\">&#183;</option>\r\n"
            + "                                                    <option value=\"&amp;#171;\">&#171;</option>\r\n"
            + "                                                    <option value=\"&amp;#187;\">&#187;</option>\r\n"
            + "                                                    <option value=\"&amp;#188;\">&#188;</option>\r\n"
            + "                                                    <option value=\"&amp;#189;\">&#189;</option>\r\n"
            + "                                                    <option value=\"&amp;#190;\">&#190;</option>\r\n"
            + "                                                    <option value=\"&amp;#185;\">&#185;</option>\r\n"
            + "                                                    <option value=\"&amp;#178;\">&#178;</option>\r\n"
            + "                                                    <option value=\"&amp;#179;\">&#179;</option>\r\n"
            + "                                                    <option value=\"&amp;#247;\">&#247;</option>\r\n"
            + "                                                    <option value=\"&amp;#177;\">&#177;</option>\r\n"
            + "                                                    <option value=\"&amp;#215;\">&#215;</option>\r\n"
            + "                                                </select>\r\n"
            + "                                            </td>\r\n"
            + "                                            <td style=\"display:none;padding-left: 4px;\" unselectable=\"on\">\r\n"
            + "                                                <select id=\"$ID$_StylesMenu\" tabindex=\"-1\">\r\n"
            + "                                                    <option value=\"\">$FontBar1$</option>\r\n"
            + "                                                </select>\r\n"
            + "                                            </td>\r\n"
            + "                                            <td style=\"display:none;padding-left: 4px;\" unselectable=\"on\">\r\n"
            + "                                                <select id=\"$ID$_InsertHtml\" tabindex=\"-1\">\r\n"
            + "                                                    <option value=\"\">$FontBar2$</option>\r\n"
            + "                                                    <option value=\"&lt;h1&gt;FTB 3.0 rules&lt;/h3&gt;\">HTML 1</option>\r\n"
            + "                                                    <option value=\".:/Sweet\\:.\">Logo</option>\r\n"
            + "                                                </select>\r\n"
            + "                                            </td>\r\n"
            + "                                        </tr>\r\n"
            + "                                    </table>\r\n"
            + "                                </td>\r\n"
            + "                                <td>\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.end.gif\" border=\"0\" unselectable=\"on\" align=\"center\" /></td>\r\n"
            + "                            </tr>\r\n"
            + "                        </table>");
            // Labels come from LanguageText.SpecialCharBar: row 0 captions the symbols list, and
            // rows 1 and 2 caption the two hidden lists.
            string re = GetReplacedText(sb.ToString(), LanguageText.SpecialCharBar);
            
            return re;
        }

        /// <summary>
        /// 获取编辑器插入操作
        /// </summary>
        /// <returns>编辑器插入操作</returns>
        public string GetInsertBar()
        {
            // Three buttons, for a horizontal rule, the date and the time, titled by rows 0 to 2
            // of LanguageText.InsertBar. The date and time text is produced in the browser at
            // click time, not on the server.
            StringBuilder sb = new StringBuilder();
            sb.Append("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" background=\"$Location$/editor/$Style$/toolbar.horizontal.background.gif\">\r\n"
            + "                            <tr>\r\n"
            + "                                <td border=\"0\" unselectable=\"on\">\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.start.gif\" align=\"center\" /></td>\r\n"
            + "                                <td>\r\n"
            + "                                    <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\">\r\n"
            + "                                        <tr>\r\n"
            + "                                            <td id=\"$ID$_InsertRule\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/insertrule.gif\" border=\"0\" title=\"$FontBar0$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_InsertDate\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/insertdate.gif\" border=\"0\" title=\"$FontBar1$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_InsertTime\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/inserttime.gif\" border=\"0\" title=\"$FontBar2$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                        </tr>\r\n"
            + "                                    </table>\r\n"
            + "                                </td>\r\n"
            + "                                <td>\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.end.gif\" border=\"0\" unselectable=\"on\" align=\"center\" /></td>\r\n"
            + "                            </tr>\r\n"
            + "                        </table>");
            // $Style$ remains in the image paths for Render.
            string re = GetReplacedText(sb.ToString(), LanguageText.InsertBar);
            return re;
        }

        /// <summary>
        /// 获取编辑器表格操作
        /// </summary>
        /// <returns>编辑器表格操作</returns>
        public string GetTableBar()
        {
            // Eight buttons in three groups. The first holds insert table and edit table. The
            // second holds insert row after, insert row before and delete row. The third holds the
            // same three actions for columns. Titles map to LanguageText.TableBar rows 0 to 7 in
            // that order.
            StringBuilder sb = new StringBuilder();
            sb.Append("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" background=\"$Location$/editor/$Style$/toolbar.horizontal.background.gif\">\r\n"
            + "                            <tr>\r\n"
            + "                                <td border=\"0\" unselectable=\"on\">\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.start.gif\" align=\"center\" /></td>\r\n"
            + "                                <td>\r\n"
            + "                                    <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\">\r\n"
            + "                                        <tr>\r\n"
            + "                                            <td id=\"$ID$_InsertTable\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/inserttable.gif\" border=\"0\" title=\"$FontBar0$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_EditTable\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/edittable.gif\" border=\"0\" title=\"$FontBar1$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td>\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/separator.horizontal.gif\" border=\"0\" unselectable=\"on\"></td>\r\n"
            + "                                            <td id=\"$ID$_InsertTableRowAfter\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/inserttablerowafter.gif\" border=\"0\" title=\"$FontBar2$\"\r\n"
            + "                                                    unselectable=\"on\" width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\"\r\n"
            + "                                                    align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_InsertTableRowBefore\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/inserttablerowbefore.gif\" border=\"0\" title=\"$FontBar3$\"\r\n"
            + "                                                    unselectable=\"on\" width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\"\r\n"
            + "                                                    align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_DeleteTableRow\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/deletetablerow.gif\" border=\"0\" title=\"$FontBar4$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td>\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/separator.horizontal.gif\" border=\"0\" unselectable=\"on\"></td>\r\n"
            + "                                            <td id=\"$ID$_InsertTableColumnAfter\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/inserttablecolumnafter.gif\" border=\"0\" title=\"$FontBar5$\"\r\n"
            + "                                                    unselectable=\"on\" width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\"\r\n"
            + "                                                    align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_InsertTableColumnBefore\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/inserttablecolumnbefore.gif\" border=\"0\" title=\"$FontBar6$\"\r\n"
            + "                                                    unselectable=\"on\" width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\"\r\n"
            + "                                                    align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_DeleteTableColumn\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/deletetablecolumn.gif\" border=\"0\" title=\"$FontBar7$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                        </tr>\r\n"
            + "                                    </table>\r\n"
            + "                                </td>\r\n"
            + "                                <td>\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.end.gif\" border=\"0\" unselectable=\"on\" align=\"center\" /></td>\r\n"
            + "                            </tr>\r\n"
            + "                        </table>");
            // Uses the eight TableBar rows, one per title placeholder.
            string re = GetReplacedText(sb.ToString(), LanguageText.TableBar);
            
            return re;
        }

        /// <summary>
        /// 获取表单栏目
        /// </summary>
        /// <returns>编辑器表单操作</returns>
        public string GetFormBar()
        {
            // Seven buttons: one inserts a form and six insert form fields, namely text box, text
            // area, radio button, check box, dropdown list and button. Titles map to
            // LanguageText.FormBar rows 0 to 6.
            StringBuilder sb = new StringBuilder();
            sb.Append(" <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" background=\"$Location$/editor/$Style$/toolbar.horizontal.background.gif\">\r\n"
            + "                            <tr>\r\n"
            + "                                <td border=\"0\" unselectable=\"on\">\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.start.gif\" align=\"center\" /></td>\r\n"
            + "                                <td>\r\n"
            + "                                    <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\">\r\n"
            + "                                        <tr>\r\n"
            + "                                            <td id=\"$ID$_InsertForm\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/insertform.gif\" border=\"0\" title=\"$FontBar0$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_InsertTextBox\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/inserttextbox.gif\" border=\"0\" title=\"$FontBar1$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_InsertTextArea\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/inserttextarea.gif\" border=\"0\" title=\"$FontBar2$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_InsertRadioButton\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/insertradiobutton.gif\" border=\"0\" title=\"$FontBar3$\"\r\n"
            + "                                                    unselectable=\"on\" width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\"\r\n"
            + "                                                    align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_InsertCheckBox\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/insertcheckbox.gif\" border=\"0\" title=\"$FontBar4$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_InsertDropDownList\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/insertdropdownlist.gif\" border=\"0\" title=\"$FontBar5$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_InsertButton\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/insertbutton.gif\" border=\"0\" title=\"$FontBar6$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                        </tr>\r\n"
            + "                                    </table>\r\n"
            + "                                </td>\r\n"
            + "                                <td>\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.end.gif\" border=\"0\" unselectable=\"on\" align=\"center\" /></td>\r\n"
            + "                            </tr>\r\n"
            + "                        </table>");
            // Fills the FormBar labels, $ID$ and $Location$; $Style$ stays for Render.
            string re = GetReplacedText(sb.ToString(), LanguageText.FormBar);
            return re;
        }

        /// <summary>
        /// 获取编辑器其他选项
        /// </summary>
        /// <returns>编辑器其他选项</returns>
        public string GetOtherOptionBar()
        {
            // Six buttons: image gallery, preview, select all, Word clean-up, edit style and spell
            // check, titled by LanguageText.OtherOptionBar rows 0 to 5.
            StringBuilder sb = new StringBuilder();
            sb.Append("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" background=\"$Location$/editor/$Style$/toolbar.horizontal.background.gif\">\r\n"
            + "                            <tr>\r\n"
            + "                                <td border=\"0\" unselectable=\"on\">\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.start.gif\" align=\"center\" /></td>\r\n"
            + "                                <td>\r\n"
            + "                                    <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\">\r\n"
            + "    <tr>\r\n"
            + "                                            <td id=\"$ID$_InsertImageFromGallery\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/insertimagefromgallery.gif\" border=\"0\" title=\"$FontBar0$\"\r\n"
            + "                                                    unselectable=\"on\" width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\"\r\n"
            + "                                                    align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_Preview\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/preview.gif\" border=\"0\" title=\"$FontBar1$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_SelectAll\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/selectall.gif\" border=\"0\" title=\"$FontBar2$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_WordClean\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/wordclean.gif\" border=\"0\" title=\"$FontBar3$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_EditStyle\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/editstyle.gif\" border=\"0\" title=\"$FontBar4$\"\r\n"
            + "                                                    unselectable=\"on\" width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\"\r\n"
            + "                                                    align=\"center\" /></td>\r\n"
            + "                                            <td id=\"$ID$_NetSpell\" class=\"$ID$_Button_Off_Out\">\r\n"
            + "                                                <img src=\"$Location$/editor/$Style$/netspell.gif\" border=\"0\" title=\"$FontBar5$\" unselectable=\"on\"\r\n"
            + "                                                    width=\"21\" height=\"20\" tabindex=\"-1\" style=\"margin: 0px; padding: 0px;\" align=\"center\" /></td>\r\n"
            + "                                        </tr>\r\n"
            + "                                    </table>\r\n"
            + "                                </td>\r\n"
            + "                                <td>\r\n"
            + "                                    <img src=\"$Location$/editor/$Style$/toolbar.horizontal.end.gif\" border=\"0\" unselectable=\"on\" align=\"center\" /></td>\r\n"
            + "                            </tr>\r\n"
            + "                        </table>");

            // Each button's cell id is one of the six ids GetScript always lists at the end of its
            // button array.
            string re = GetReplacedText(sb.ToString(), LanguageText.OtherOptionBar);
            
            return re;
        }

        /// <summary>
        /// 获取编辑器
        /// </summary>
        /// <returns>编辑器</returns>
        public string GetEditor()
        {
            // Assembles the whole editor: an outer table, a toolbar area with each enabled bar in
            // its own floating $ID$_Toolbar div, the hidden design iframe, the textarea holding
            // the encoded content, a hidden preview iframe of fixed 598×349 size, and the row of
            // mode tabs.
            StringBuilder sb = new StringBuilder();
            // The class $ID$_OuterTable ties this table to the first rule from GetCss. The
            // toolbarArea id matches the "#$ID$_toolbarArea select" rule that sets the dropdown
            // font.
            sb.Append("<table cellpadding=\"2\" cellspacing=\"0\" class=\"$ID$_OuterTable\">\r\n"
            + "    <tr>\r\n"
            + "        <td>\r\n"
            + "            <div>\r\n"
            + "                <div id=\"$ID$_toolbarArea\" style=\"padding-bottom: 2px; clear: both;\">");
            // Toolbars appear in a fixed order: font, common style, snap, option, special
            // characters, insert, table, form and other. Each flag read may store its default in
            // ViewState.
            if (FontBar)
            {

                // The bar builder has already replaced $ID$ and $Location$ in its own part; the
                // wrapping div's $ID$ is replaced at the end of this method.
                sb.Append("<div class=\"$ID$_Toolbar\">" + GetFontBar() + "</div>");
            }
            if (CommStyleBar)
            {

                sb.Append("<div class=\"$ID$_Toolbar\">" + GetCommStyleBar() + "</div>");
            }
            if (SnapBar)
            {

                sb.Append("<div class=\"$ID$_Toolbar\">" + GetSnapBar() + "</div>");
            }
            if (OptionBar)
            {
                sb.Append("<div class=\"$ID$_Toolbar\">" + GetOptionBar() + "</div>");
            }
            // The special character bar adds three selects, two of them hidden, and GetScript
            // registers all three.
            if (SpecialCharBar)
            {
                sb.Append("<div class=\"$ID$_Toolbar\">" + GetSpecialCharBar() + "</div>");
            }
            if (InsertBar)
            {
                sb.Append("<div class=\"$ID$_Toolbar\">" + GetInsertBar() + "</div>");
            }
            if (TableBar)
            {
                sb.Append("<div class=\"$ID$_Toolbar\">" + GetTableBar() + "</div>");
            }
            if (FormBar)
            {
                sb.Append("<div class=\"$ID$_Toolbar\">" + GetFormBar() + "</div>");
            }
            if (OtherOptionBar)
            {
                // A disabled toolbar leaves out its markup entirely, so the cells it would hold do
                // not exist in the page.
                sb.Append("<div class=\"$ID$_Toolbar\">" + GetOtherOptionBar() + "</div>");
            }
            // The textarea is shown and the design view hidden until the editor script switches
            // them, so the text can be edited and posted without the scripts.
            // The textarea is the field that posts the content. Its name becomes ClientID, which
            // is the key read by LoadViewState, the Text getter and the form lookup. Its id
            // becomes StyleID, which the script passes as the editor id.
            sb.Append("\r\n"
            + "                </div>\r\n"
            + "                <div id=\"$ID$_designEditorArea\" style=\"clear: both; padding-top: 1px; display: none;\">\r\n"
            + "                    <iframe id=\"$ID$_designEditor\" style=\"padding: 0px; width: $Width$px;height: $Height$px;\" src=\"about:blank\" class=\"$ID$_DesignBox\">\r\n"
            + "                    </iframe>\r\n"
            + "                </div>\r\n"
            + "                <div id=\"$ID$_htmlEditorArea\" style=\"clear: both;\r\n"
            + "                    padding-bottom: 1px;\">"
            + "                    <textarea id=\"$ID$\" name=\"$ClientID$\" style=\"padding: 0px; width: $Width$px; height: $Height$px;\" class=\"$ID$_HtmlBox\">"
            + HttpUtility.HtmlEncode(Text)
            + "</textarea> \r\n"
            + "</div>\r\n"
            + "<div id=\"$ID$_previewPaneArea\" style=\"clear: both; display: none;\r\n"
            + "    padding-bottom: 1px;\">\r\n"
            + "    <iframe id=\"$ID$_previewPane\" style=\"padding: 0px; width: 598px;\r\n"
            + "        height: 349px\" src=\"about:blank\" class=\"$ID$_DesignBox\">\r\n"
            + "    </iframe>\r\n"
            + "</div>\r\n"
            + "<div style=\"clear: both; padding-top: 2px;\">\r\n"
            + "    <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" style=\"border-collapse: collapse;\r\n"
            + "        cursor: default;\">\r\n"
            + "        <tr id=\"$ID$_TabRow\">\r\n"
            + "            <td class=\"$ID$_StartTabOn\">\r\n"
            + "                &nbsp;\r\n"
            + "            </td>\r\n"
            + "            <td class=\"$ID$_TabOn\" style=\"cursor: default\" id=\"$ID$_designModeTab\"\r\n"
            + "                unselectable=\"on\">\r\n"
            + "                <nobr>\r\n"
            + "                    <img unselectable=\"on\" src=\"$Location$/editor/$Style$/mode.design.gif\" align=\"absmiddle\" width=\"21\"\r\n"
            + "                        height=\"20\">&nbsp;编辑模式</nobr>\r\n"
            + "            </td>\r\n"
            + "            <td class=\"$ID$_TabOffRight\" style=\"cursor: default\" id=\"$ID$_htmlModeTab\"\r\n"
            + "                unselectable=\"on\">\r\n"
            + "                <nobr>\r\n"
            + "                    <img unselectable=\"on\" src=\"$Location$/editor/$Style$/mode.html.gif\" align=\"absmiddle\" width=\"21\"\r\n"
            + "                        height=\"20\">&nbsp;代码模式</nobr>\r\n"
            + "            </td>\r\n"
            + "            <td class=\"$ID$_EndTab\">\r\n"
            + "                <div id=\"$ID$_AncestorArea\" class=\"$ID$_AncestorArea\">\r\n"
            + "                </div>\r\n"
            + "            </td>\r\n"
            + "        </tr>\r\n"
            + "    </table>\r\n"
            + "</div>\r\n"
            + "</div>\r\n"
            + "</td>\r\n"
            + "</tr>\r\n"
            + "</table>\r\n");

            // $ClientID$ survives the earlier $ID$ replacement because it does not contain "$ID$".
            // With StyleID "Main" and ClientID "Editor1", the textarea gets id "Main" and name
            // "Editor1", while all other ids start with "Main_". $Location$ and $Style$, including
            // those in the mode tab images, are replaced later in Render. The two mode tab labels
            // are fixed text and do not go through GetReplacedText.
            return sb.ToString().Replace("$ID$", StyleID).Replace("$Height$", Height.ToString()).Replace("$Width$", Width.ToString()).Replace("$ClientID$", ClientID);
        }

        /// <summary>
        /// 获取编辑器用到的脚本
        /// </summary>
        /// <returns>编辑器用到的脚本</returns>
        public string GetScript()
        {
            // Builds the inline start-up script. When window.FTB_AddEvent exists, it adds a load
            // handler that constructs FTB_FreeTextBox for this editor and keeps it in FTB_API
            // under the StyleID; otherwise it shows an alert. The constructor gets the id,
            // language number, height, width, two fixed booleans, an FTB_Button array, an
            // FTB_DropDownList array and further fixed settings.
            StringBuilder sb = new StringBuilder();
            // The two colour picker buttons open the list unconditionally. Each FTB_Button takes
            // the cell id first. The second argument is a command name, or empty when the third
            // argument supplies a function. A sixth argument, when present, is a function that
            // sets this.disabled.
            sb.Append("<script language=\"JavaScript\">\r\n"
            + "if (window.FTB_AddEvent) { \r\n"
            + "	FTB_AddEvent(window,'load',function () {\r\n"
            + "\r\n"
            + "		FTB_API['$ID$'] = new FTB_FreeTextBox('$ID$',"
            + "$Language$,\r\n"
            + "$Height$,\r\n"
            + "$Width$,\r\n"
            + "true,\r\n"
            + "false,\r\n"
            + "new Array(\r\n"
            + "new FTB_Button('$ID$_FontForeColorPicker','',function() { this.ftb.FontForeColorPicker(); },null,false,null),\r\n"
            + "new FTB_Button('$ID$_FontBackColorPicker','',function() { this.ftb.FontBackColorPicker(); },null,false,null),");
            // Every conditional block ends with a comma because the final block is always appended
            // and ends without one. The JavaScript array therefore never ends with a trailing
            // comma, whatever combination of flags is set.
            if (CommStyleBar)
            {
                // Pairs each cell id from GetCommStyleBar with a command name, for example
                // '$ID$_Bold' with 'bold'.
                sb.Append("new FTB_Button('$ID$_Bold','bold',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_Italic','italic',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_Underline','underline',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_StrikeThrough','strikethrough',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_SuperScript','superscript',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_SubScript','subscript',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_RemoveAllFormatting','removeformat',null,null,false,null),");
            }

            if (SnapBar)
            {
                // CreateLink and InsertImage call editor methods. Unlink's last function sets
                // disabled unless the element from GetParentElement has the tag name a, compared
                // in lower case.
                sb.Append("new FTB_Button('$ID$_JustifyLeft','justifyleft',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_JustifyRight','justifyright',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_JustifyCenter','justifycenter',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_JustifyFull','justifyfull',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_BulletedList','insertunorderedlist',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_NumberedList','insertorderedlist',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_Indent','indent',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_Outdent','outdent',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_CreateLink','createlink',function() { this.ftb.CreateLink(); },null,false,null),\r\n"
            + "new FTB_Button('$ID$_Unlink','unlink',null,null,false,function() { this.disabled = !(this.ftb.GetParentElement().tagName.toLowerCase() == 'a') }),\r\n"
            + "new FTB_Button('$ID$_InsertImage','insertimage',function() { this.ftb.InsertImage(); },null,false,null),");
            }
            if (OptionBar)
            {
                // Cut, Copy, Paste and Print pass true as the fifth argument, where most other
                // buttons pass false. Undo and Redo use CanUndo and CanRedo to set disabled.
                sb.Append("\r\n" +
            "new FTB_Button('$ID$_Cut','cut',function() { this.ftb.Cut(); },null,true,null),\r\n"
            + "new FTB_Button('$ID$_Copy','copy',function() { this.ftb.Copy(); },null,true,null),\r\n"
            + "new FTB_Button('$ID$_Paste','paste',function() { this.ftb.Paste(); },null,true,null),\r\n"
            + "new FTB_Button('$ID$_Delete','',function() { this.ftb.DeleteContents(); },null,false,null),\r\n"
            + "new FTB_Button('$ID$_Undo','undo',function() { this.ftb.Undo(); },null,false,function() { this.disabled=!this.ftb.CanUndo(); }),\r\n"
            + "new FTB_Button('$ID$_Redo','redo',function() { this.ftb.Redo(); },null,false,function() { this.disabled=!this.ftb.CanRedo(); }),\r\n"
            + "new FTB_Button('$ID$_Print','print',function() { this.ftb.Print(); },null,true,null),");
            }
            if (InsertBar)
            {
                // The horizontal rule uses the inserthorizontalrule command. Date and time build a
                // new Date() at click time and insert its locale-formatted text as HTML.
                sb.Append("\r\n"
            + "new FTB_Button('$ID$_InsertRule','inserthorizontalrule',null,null,false,null),\r\n"
            + "new FTB_Button('$ID$_InsertDate','',function() { var d = new Date();this.ftb.InsertHtml(d.toLocaleDateString()); },null,false,null),\r\n"
            + "new FTB_Button('$ID$_InsertTime','',function() { var d = new Date();this.ftb.InsertHtml(d.toLocaleTimeString()); },null,false,null),");
            }
            if (TableBar)
            {
                // EditTable checks GetNearest('tr'), and the row and column buttons check
                // GetNearest('td'). InsertTable has no such function and stays enabled.
                sb.Append("\r\n"
            + "new FTB_Button('$ID$_InsertTable','',function() { this.ftb.InsertTableWindow(); },null,false,null),\r\n"
            + "new FTB_Button('$ID$_EditTable','',function() { this.ftb.EditTable(); },null,false,function() { if (this.ftb.GetNearest('tr')) this.disabled=false; else this.disabled=true;  }),\r\n"
            + "new FTB_Button('$ID$_InsertTableRowAfter','',function() { this.ftb.InsertTableRowAfter(); },null,false,function() { if (this.ftb.GetNearest('td')) this.disabled=false; else this.disabled=true;  }),\r\n"
            + "new FTB_Button('$ID$_InsertTableRowBefore','',function() { this.ftb.InsertTableRowBefore(); },null,false,function() { if (this.ftb.GetNearest('td')) this.disabled=false; else this.disabled=true;  }),\r\n"
            + "new FTB_Button('$ID$_DeleteTableRow','',function() { this.ftb.DeleteTableRow(); },null,false,function() { if (this.ftb.GetNearest('td')) this.disabled=false; else this.disabled=true;  }),\r\n"
            + "new FTB_Button('$ID$_InsertTableColumnAfter','',function() { this.ftb.InsertTableColumnAfter(); },null,false,function() { if (this.ftb.GetNearest('td')) this.disabled=false; else this.disabled=true;  }),\r\n"
            + "new FTB_Button('$ID$_InsertTableColumnBefore','',function() { this.ftb.InsertTableColumnBefore(); },null,false,function() { if (this.ftb.GetNearest('td')) this.disabled=false; else this.disabled=true;  }),\r\n"
            + "new FTB_Button('$ID$_DeleteTableColumn','',function() { this.ftb.DeleteTableColumn(); },null,false,function() { if (this.ftb.GetNearest('td')) this.disabled=false; else this.disabled=true;  }),");
            }
            if (FormBar)
            {
                // The six field buttons set disabled to the negation of IsInForm(). InsertForm has
                // no such function.
                sb.Append("\r\n"
            + "new FTB_Button('$ID$_InsertForm','',function() { this.ftb.InsertForm(); },null,false,null),\r\n"
            + "new FTB_Button('$ID$_InsertTextBox','',function() { this.ftb.InsertTextBox(); },null,false,function() { this.disabled=!this.ftb.IsInForm(); }),\r\n"
            + "new FTB_Button('$ID$_InsertTextArea','',function() { this.ftb.InsertTextArea(); },null,false,function() { this.disabled=!this.ftb.IsInForm(); }),\r\n"
            + "new FTB_Button('$ID$_InsertRadioButton','',function() { this.ftb.InsertRadioButton(); },null,false,function() { this.disabled=!this.ftb.IsInForm(); }),\r\n"
            + "new FTB_Button('$ID$_InsertCheckBox','',function() { this.ftb.InsertCheckBox(); },null,false,function() { this.disabled=!this.ftb.IsInForm(); }),\r\n"
            + "new FTB_Button('$ID$_InsertDropDownList','',function() { this.ftb.InsertDropDownList(); },null,false,function() { this.disabled=!this.ftb.IsInForm(); }),\r\n"
            + "new FTB_Button('$ID$_InsertButton','',function() { this.ftb.InsertButton(); },null,false,function() { this.disabled=!this.ftb.IsInForm(); }),");
            }
            // Appended without checking OtherOptionBar. NetSpell is the last entry and has no
            // trailing comma, which closes the button array; the dropdown array opens right after.
            sb.Append("\r\n"
            + "new FTB_Button('$ID$_InsertImageFromGallery','',function() { this.ftb.InsertImageFromGallery(); },null,false,null),\r\n"
            + "new FTB_Button('$ID$_Preview','',function() { this.ftb.Preview(); },null,true,null),\r\n"
            + "new FTB_Button('$ID$_SelectAll','',function() { this.ftb.SelectAll(); },null,true,null),\r\n"
            + "new FTB_Button('$ID$_WordClean','',function() { this.ftb.WordClean(); },null,false,null),\r\n"
            + "new FTB_Button('$ID$_EditStyle','',function() { this.ftb.EditStyle(); },null,false,null),\r\n"
            + "\r\n"
            + "new FTB_Button('$ID$_NetSpell','',function() { this.ftb.NetSpell(); },null,false,null)\r\n"
            + "\r\n"
            + "\t\t\t\t\t),\r\n"
            + "\t\t\t\t\tnew Array(\r\n");
            if (FontBar)
            {
                // The five font dropdowns end without a comma, because a comma is added only if
                // special-character entries follow.
                sb.Append("\r\n"
            + "new FTB_DropDownList('$ID$_Paragraph','formatBlock',null,null,null),\r\n"
            + "new FTB_DropDownList('$ID$_Font','fontname',null,null,null),\r\n"
            + "new FTB_DropDownList('$ID$_Size','fontsize',null,null,null),\r\n"
            + "new FTB_DropDownList('$ID$_Color','forecolor',null,null,null),\r\n"
            + "new FTB_DropDownList('$ID$_Highlight','backcolor',null,null,null)");
            }
            if (SpecialCharBar)
            {
                // Worked cases: with both flags true the array holds five entries, a comma and
                // three entries. With only SpecialCharBar it holds three entries and no leading
                // comma. With neither flag it is an empty new Array().
                if (FontBar)
                {
                    sb.Append(",");
                }
                // SymbolsMenu and InsertHtml insert the selected option's value as HTML.
                // StylesMenu passes the value to SetStyle, and its fourth argument is a function
                // that returns this.ftb.GetStyle().
                sb.Append("\r\n" +
            "new FTB_DropDownList('$ID$_SymbolsMenu','',function() { this.ftb.InsertHtml(this.list.options[this.list.options.selectedIndex].value); },null,null),\r\n"
            + "new FTB_DropDownList('$ID$_StylesMenu','',function() { this.ftb.SetStyle(this.list.options[this.list.options.selectedIndex].value);  },function() { return this.ftb.GetStyle(); },null),\r\n"
            + "new FTB_DropDownList('$ID$_InsertHtml','',function() { this.ftb.InsertHtml(this.list.options[this.list.options.selectedIndex].value); },null,null)\r\n");
            }
            // Closes the dropdown array and passes fixed settings. The gallery URL keeps
            // $Location$ for Render and keeps its {0} markers literally, because no String.Format
            // is applied. rootPath is concatenated as it stands when this method runs, between
            // single quotes.
            sb.Append("\r\n"
            + "\t\t\t\t\t),\t\t\t\t\r\n"
            + "\t\t\t\t\tFTB_BREAK_P,\r\n"
            + "\t\t\t\t\tFTB_PASTE_DEFAULT,\r\n"
            + "\t\t\t\t\tFTB_TAB_INSERTSPACES,\r\n"
            + "\t\t\t\t\tFTB_MODE_DESIGN,\t\t\t\t\t\t\t\t\t\r\n"
            + "\t\t\t\t\tnull,\r\n"
            + "\t\t\t\t\t'',\r\n"
            + "\t\t\t\t\t'',\r\n"
            + "\t\t\t\t\t'',\r\n"
            + "\t\t\t\t\t'$Location$/editor/ftb.imagegallery.aspx?rif={0}&cif={0}',\r\n"
            + "\t\t\t\t\t'"
            + rootPath
            + "',\r\n"
            + "\t\t\t\t\tfalse,\r\n"
            + "\t\t\t\t\t21,\r\n"
            + "\t\t\t\t\t20\r\n"
            + "\t\t\t\t);\t\t\t\t\r\n"
            + "\t\t\t});\r\n"
            + "\t\t//\r\n"
            + "} else {\r\n"
            + "	alert('FreeTextBox has not been correctly installed. FtbWebResource.axd must be added to web.config');\r\n"
            + "}\r\n"
            + "</script>\r\n");
            // $ID$, $Height$ and $Width$ are filled here, while $Language$, $Location$ and $Style$
            // are filled by Render. With StyleID "Editor1", zh_CN and the default sizes, the
            // constructor receives 'Editor1', 0, 300 and 700 as its first four arguments.
            return sb.ToString().Replace("$ID$", StyleID).Replace("$Height$", Height.ToString()).Replace("$Width$", Width.ToString());
        }

        /// <summary>
        /// 将re集中的文本替换掉 "$FontBar0$"、"$FontBar1$"、"$FontBa2$"等为语言文本
        /// </summary>
        /// <param name="re">需要被语言文本替换的字符串</param>
        /// <param name="source">语言文本</param>
        /// <returns></returns>
        public string GetReplacedText(string re, string[][] source)
        {
            // The enum's integer is the column index into every row: zh_CN gives 0, zh_Tw gives 1
            // and en_US gives 2. Every row of source therefore needs an entry for each Language
            // value; otherwise source[i][number] throws IndexOutOfRangeException.
            int number = (int)this.Language;
            // Row i replaces "$FontBar" + i + "$". Placeholders without a matching row stay in the
            // text, and rows without a placeholder change nothing.
            for (int i = 0; i < source.Length; i++)
            {
                // Each Replace scans the whole string, so every copy of a placeholder gets the
                // same label. For example, OptionBar with zh_CN turns "$FontBar6$" into
                // source[6][0].
                re = re.Replace("$FontBar" + i.ToString() + "$", source[i][number]);
            }
            // $ID$ and $Location$ are filled here, but $Style$ is not. Toolbar image paths keep
            // $Style$ until Render replaces it on the whole GetEditor result.
            re = re.Replace("$ID$", StyleID).Replace("$Location$", Location);
            return re;
        }
    }
}
