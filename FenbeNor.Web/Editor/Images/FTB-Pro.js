// HtmlEditor dialogs (Editor/ftb.*.aspx). A dialog finds its editor as opener.FTB_API[ftb].
FTB_FreeTextBox.prototype.OpenDialog = function (page, width, height) {
	var url = this.dialogPath + page + (page.indexOf('?') < 0 ? '?' : '&') + 'ftb=' + encodeURIComponent(this.id);
	window.open(url, 'ftbDialog', 'width=' + width + ',height=' + height + ',resizable=yes,scrollbars=yes');
};
FTB_FreeTextBox.prototype.FontForeColorPicker = function () { this.OpenDialog('ftb.colorpicker.aspx?command=forecolor', 320, 300); };
FTB_FreeTextBox.prototype.FontBackColorPicker = function () { this.OpenDialog('ftb.colorpicker.aspx?command=backcolor', 320, 300); };
FTB_FreeTextBox.prototype.InsertTableWindow = function () { this.OpenDialog('ftb.inserttable.aspx', 360, 280); };
FTB_FreeTextBox.prototype.InsertImageFromGallery = function () {
	var root = this.imageGalleryPath == '' ? '-1' : this.imageGalleryPath;
	this.OpenDialog(this.imageGalleryUrl.substring(this.dialogPath.length).replace(/\{0\}/g, encodeURIComponent(root)), 720, 520);
};
