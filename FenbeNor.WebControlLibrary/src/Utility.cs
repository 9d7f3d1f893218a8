/*
 * Declares the languages, the localized toolbar labels and the visual skins used by HtmlEditor.
 * LanguageText holds one static jagged array per toolbar: row i supplies the text for that
 * toolbar's $FontBar i$ placeholder, and each row holds three strings in Language order, picked by
 * the enum's integer. EditorStyle selects one of four style blocks in HtmlEditor.GetCss, and its
 * name becomes the image folder in toolbar paths. The readonly modifier fixes only the array
 * references, so the strings inside the rows can still be reassigned at run time.
 */
using System.Collections.Generic;
using System.Web;

namespace FenbeNor.WebControlLibrary
{
    #region 语言
    /// <summary>
    /// Values are numbered from 0 in declaration order, and HtmlEditor relies on those numbers
    /// twice: as the column index in GetReplacedText and as the $Language$ number written into the
    /// editor script. Reordering or inserting members changes which label column and which script
    /// number each value gets. A new member needs a matching entry added to every LanguageText row.
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// Value 0, the default that HtmlEditor.Language stores on first read; it selects the first
        /// entry of every label row.
        /// </summary>
        zh_CN,
        /// <summary>
        /// Value 1; it selects the second entry of every label row and is passed to the script as
        /// 1.
        /// </summary>
        zh_Tw,
        /// <summary>
        /// Value 2; it selects the third entry of every label row. The comma after the last member
        /// is allowed by C# and adds no member.
        /// </summary>
        en_US,
    }

    /// <summary>
    /// 编辑器的文字
    /// </summary>
    public sealed class LanguageText
    {
        /// <summary>
        /// 编辑样式栏文本
        /// </summary>
        public static readonly string[][] CommStyleBar ={
                                                new string[]{"加粗","Bold","Bold"},
                                                new string[]{"斜体","Italic","Italic"},
                                                new string[]{"下划线","Underline","Underline"},
                                                new string[]{"删除线","StrikeThrough","StrikeThrough"},
                                                new string[]{"上标","SuperScript","Suffix"},
                                                new string[]{"下标","SubScript","Suffix"},
                                                new string[]{"去除格式","Remove Formatting","Remove format"},
                                                };
        /// <summary>
        /// 编辑器字体栏
        /// </summary>
        public static readonly string[][] FontBar ={
                                                     new string[]{"所有段落","All Paragraphs","All paragraphs"},
                                                     new string[]{"字体","Font","Font"},
                                                     new string[]{"字体大小","Font Size","Font size"},
                                                     new string[]{"字体颜色","Color","Color"},
                                                     new string[]{"设置字体颜色","Set Font Color","Set Color"},
                                                     new string[]{"背景色","Highlight","Highlight"},
                                                     new string[]{"设置背景颜色","Set Color","Set Color"},
                                                     };

        /// <summary>
        /// 常用操作栏
        /// </summary>
        public static readonly string[][] OptionBar ={
                                                    new string[]{"剪掉","Cut","Cut"},
                                                    new string[]{"复制","Copy","Copy"},
                                                    new string[]{"粘贴","Paste","Paste"},
                                                    new string[]{"删除","Clear","Clear"},
                                                    new string[]{"撤销","Undo","Undo"},
                                                    new string[]{"重复","Redo","Redo"},
                                                    new string[]{"打印","Print","Print"},
                                                    };

        /// <summary>
        /// 插入栏
        /// </summary>
        public static readonly string[][] InsertBar ={
                                                    new string[]{"插入一条横线","Insert Horizontal Rule","Insert Hor. Rule"},
                                                    new string[]{"插入日期","Insert Date","Insert Date"},
                                                    new string[]{"插入时间","Insert Time","Insert Time"},
                                                    };

        /// <summary>
        /// 表格栏
        /// </summary>
        public static readonly string[][] TableBar ={
                                                    new string[]{"插入一个新的表格","Insert a New Table","Add New Table"},
                                                    new string[]{"修改表格属性","Modify Table Properties","Modify Table"},
                                                    new string[]{"在光标后插入一行","Insert Table Row After","Insert Row After"},
                                                    new string[]{"在光标前插入一行","Insert Table Row before","Insert Row Before"},
                                                    new string[]{"删掉选择的行","Delete Selected Row(s)","Delete Row(s)"},
                                                    new string[]{"在光标后插入列","Insert Table Column After","Insert Column After"},
                                                    new string[]{"在光标前插入列","Insert Table Column Before","Insert Column Before"},
                                                    new string[]{"删掉选择的列","Delete Selected Column(s)","Delete Column(s)"},
                                                    };

        /// <summary>
        /// 表单栏
        /// </summary>
        public static readonly string[][] FormBar ={
                                                    new string[]{"插入一个表单","Insert Form","Insert Form"},
                                                    new string[]{"插入文本框","Insert Text Box","Insert Text Box"},
                                                    new string[]{"插入大文本框","Insert Text Area","Insert Text Area"},
                                                    new string[]{"插入单选按钮","Insert Radio Button","Insert Radio Button"},
                                                    new string[]{"插入复选钮","Insert Check Box","Insert Check Box"},
                                                    new string[]{"插入下拉列表框","Insert Dropdown List","Insert Dropdown List"},
                                                    new string[]{"插入按钮","Insert Button","Insert Button"},
                                                    };
        /// <summary>
        /// 编辑器快捷栏
        /// </summary>
        public static readonly string[][] SnapBar ={
                                                  new string[]{"左对齐","Align Left","Align Left"},
                                                  new string[]{"右对齐","Align Right","Align Right"},
                                                  new string[]{"居中","Center","Center"},
                                                  new string[]{"两端对齐","Align Full","Align Full"},
                                                  new string[]{"压缩的列表","Bulleted List","Bulleted List"},
                                                  new string[]{"编号的列表","Numbered List","Numbered List"},
                                                  new string[]{"增加缩进量","Increase Indent","Increase Indent"},
                                                  new string[]{"减少缩进量","Decrease Indent","Decrease Indent"},
                                                  new string[]{"插入/编辑超链接","Insert/Edit LNK","Insert/Edit LNK"},
                                                  new string[]{"除去超链接","Remove Link","Remove Link"},
                                                  new string[]{"插入/编辑图象","Insert/Edit Image","Insert/Edit Image"},
                                                  };
        /// <summary>
        /// 其他操作
        /// </summary>
        public static readonly string[][] OtherOptionBar ={
                                                    new string[]{"图象管理器","Image gallery","Image gallery"},
                                                    new string[]{"预览","Preview","Preview"},
                                                    new string[]{"全选(按Ctrl+A)","Select all (you can use CTRL+A)","Select all"},
                                                    new string[]{"清除Word格式","Paste Word Cleanly","Word Cleanly"},
                                                    new string[]{"编辑样式","Edit Style","Edit Style"},
                                                    new string[]{"拼写检查","Spell Check","Spell Check"},
                                                   };
        /// <summary>
        /// 特殊字体栏栏
        /// </summary>
        public static readonly string[][] SpecialCharBar ={
                                                    new string[]{"更多符号","More Symbols","More Symbols"},
                                                    new string[]{"样式","Styles","Styles"},
                                                    new string[]{"HTML","Insert HTML","Insert HTML"},
                                                   };

    }

    #endregion 语言

    #region 文本编辑器的几种编辑器样式

    /// <summary>
    /// Each member names a case in HtmlEditor.GetCss and, through ToString in Render, the folder
    /// under $Location$/editor/ from which toolbar images load. Numbering starts at 0 with
    /// Office2003, which is also the property's default. A new member needs its own case in GetCss,
    /// or no style block is written for it.
    /// </summary>
    public enum EditorStyle
    {
        /// <summary>
        /// Office 样式
        /// </summary>
        Office2003,
        /// <summary>
        /// Value 1; its style block fixes the outer table at 600px and draws button states with
        /// grey and white borders.
        /// </summary>
        Office2000,
        /// <summary>
        /// Value 2; it uses the same fixed 600px layout and tab colours as Office2000, with
        /// blue-bordered button states.
        /// </summary>
        OfficeXP,
        /// <summary>
        /// Value 3; its button states use images from an Office_Mac folder written literally in
        /// GetCss. That text equals this member's ToString, so those images and the $Style$ images
        /// come from the same folder.
        /// </summary>
        Office_Mac
    }
    #endregion 
}
