// HtmlEditor: the textarea (id = editor id, name = ClientID) is what the form sends. It is shown
// when scripts do not run; here the editor switches to a design view and copies it back into the
// textarea before every postback.
function FTB_FreeTextBox(id, language, height, width, a, b, buttons, lists, breakMode, pasteMode, tabMode, startMode, c, d, e, f, imageGalleryUrl, imageGalleryPath) {
	var ftb = this;
	this.id = id;
	this.htmlEditor = document.getElementById(id);
	this.designEditor = document.getElementById(id + '_designEditor');
	this.imageGalleryUrl = imageGalleryUrl;
	this.imageGalleryPath = imageGalleryPath;
	this.dialogPath = imageGalleryUrl.substring(0, imageGalleryUrl.lastIndexOf('/') + 1);
	this.mode = FTB_MODE_HTML;
	var items = (buttons || []).concat(lists || []);
	for (var i = 0; i < items.length; i++) { items[i].ftb = this; items[i].Init(); }
	var tab = document.getElementById(id + '_designModeTab');
	if (tab) tab.onclick = function () { ftb.GoToDesignMode(); };
	tab = document.getElementById(id + '_htmlModeTab');
	if (tab) tab.onclick = function () { ftb.GoToHtmlMode(); };
	var form = this.htmlEditor.form;
	if (form) FTB_AddEvent(form, 'submit', FTB_StoreAll);
	// LinkButtons and AutoPostBack lists send the form through __doPostBack, which raises no submit event.
	if (window.__doPostBack && !window.__doPostBack.ftb) {
		var post = window.__doPostBack;
		window.__doPostBack = function (target, argument) { FTB_StoreAll(); return post(target, argument); };
		window.__doPostBack.ftb = true;
	}
	if (startMode == FTB_MODE_DESIGN) this.GoToDesignMode();
}
FTB_FreeTextBox.prototype.Document = function () {
	return this.designEditor.contentWindow.document;
};
FTB_FreeTextBox.prototype.Show = function (design) {
	document.getElementById(this.id + '_designEditorArea').style.display = design ? '' : 'none';
	document.getElementById(this.id + '_htmlEditorArea').style.display = design ? 'none' : '';
};
FTB_FreeTextBox.prototype.GoToDesignMode = function () {
	if (this.mode == FTB_MODE_DESIGN) return;
	this.Show(true);
	var doc = this.Document();
	doc.open();
	doc.write('<html><head></head><body>' + this.htmlEditor.value + '</body></html>');
	doc.close();
	doc.designMode = 'on';
	this.mode = FTB_MODE_DESIGN;
};
FTB_FreeTextBox.prototype.GoToHtmlMode = function () {
	if (this.mode == FTB_MODE_HTML) return;
	this.StoreHtml();
	this.Show(false);
	this.mode = FTB_MODE_HTML;
};
FTB_FreeTextBox.prototype.StoreHtml = function () {
	if (this.mode == FTB_MODE_DESIGN) this.htmlEditor.value = this.Document().body.innerHTML;
};
FTB_FreeTextBox.prototype.ExecuteCommand = function (command, value) {
	if (this.mode != FTB_MODE_DESIGN || !command) return;
	this.designEditor.contentWindow.focus();
	this.Document().execCommand(command, false, value == null ? null : value);
};
FTB_FreeTextBox.prototype.InsertHtml = function (html) {
	if (this.mode == FTB_MODE_DESIGN) {
		this.designEditor.contentWindow.focus();
		var doc = this.Document();
		if (doc.selection && doc.selection.createRange) doc.selection.createRange().pasteHTML(html);
		else doc.execCommand('insertHTML', false, html);
	} else {
		this.htmlEditor.value += html;
	}
};
FTB_FreeTextBox.prototype.CreateLink = function () {
	var url = prompt('链接地址：', 'http://');
	if (url) this.ExecuteCommand('createlink', url);
};
FTB_FreeTextBox.prototype.InsertImage = function () {
	var url = prompt('图片地址：', 'http://');
	if (url) this.ExecuteCommand('insertimage', url);
};
FTB_FreeTextBox.prototype.Cut = function () { this.ExecuteCommand('cut'); };
FTB_FreeTextBox.prototype.Copy = function () { this.ExecuteCommand('copy'); };
FTB_FreeTextBox.prototype.Paste = function () { this.ExecuteCommand('paste'); };
FTB_FreeTextBox.prototype.DeleteContents = function () { this.ExecuteCommand('delete'); };
FTB_FreeTextBox.prototype.Undo = function () { this.ExecuteCommand('undo'); };
FTB_FreeTextBox.prototype.Redo = function () { this.ExecuteCommand('redo'); };
FTB_FreeTextBox.prototype.SelectAll = function () { this.ExecuteCommand('selectall'); };
FTB_FreeTextBox.prototype.Print = function () { this.designEditor.contentWindow.print(); };
FTB_FreeTextBox.prototype.Preview = function () {
	this.StoreHtml();
	var w = window.open('', 'ftbPreview', 'width=700,height=500,resizable=yes,scrollbars=yes');
	w.document.open();
	w.document.write('<html><body>' + this.htmlEditor.value + '</body></html>');
	w.document.close();
};
