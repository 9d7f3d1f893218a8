// 弹出日历：new PopupCalendar('oCalendarChs') 后调用 Init()，点击输入框时 getDateString(输入框, 日历) 选日期，写入 yyyy-m-d
function PopupCalendar(name) {
    this.name = name;
    this.weekDaySting = ['Su', 'Mo', 'Tu', 'We', 'Th', 'Fr', 'Sa'];
    this.monthSting = ['1', '2', '3', '4', '5', '6', '7', '8', '9', '10', '11', '12'];
    this.oBtnTodayTitle = 'Today';
    this.oBtnCancelTitle = 'Cancel';
}
PopupCalendar.prototype.Init = function () {
    this.box = document.createElement('div');
    this.box.style.cssText = 'position:absolute;display:none;background:#fff;border:1px solid #999;padding:2px;font-size:12px';
    (document.body || document.documentElement).appendChild(this.box);
};
PopupCalendar.prototype.getDateString = function (input, cal) {
    var self = cal || this, d = new Date(input.value.replace(/-/g, '/'));
    if (isNaN(d.getTime())) d = new Date();
    if (!self.box) self.Init();
    self.input = input;
    self.show(d.getFullYear(), d.getMonth());
    var r = input.getBoundingClientRect();
    self.box.style.left = (r.left + window.pageXOffset) + 'px';
    self.box.style.top = (r.bottom + window.pageYOffset) + 'px';
    self.box.style.display = '';
};
PopupCalendar.prototype.pick = function (y, m, d) {
    if (y) this.input.value = y + '-' + (m + 1) + '-' + d;
    this.box.style.display = 'none';
};
PopupCalendar.prototype.show = function (y, m) {
    var n = this.name, h = '<a href="javascript:' + n + '.show(' + (m ? y : y - 1) + ',' + (m ? m - 1 : 11) + ')">&lt;</a> '
        + y + ' ' + this.monthSting[m] + ' <a href="javascript:' + n + '.show(' + (m < 11 ? y : y + 1) + ',' + (m < 11 ? m + 1 : 0) + ')">&gt;</a><table><tr>';
    for (var i = 0; i < 7; i++) h += '<td>' + this.weekDaySting[i] + '</td>';
    h += '</tr><tr>';
    var first = new Date(y, m, 1).getDay(), days = new Date(y, m + 1, 0).getDate(), t = new Date();
    for (i = 0; i < first; i++) h += '<td></td>';
    for (var d = 1; d <= days; d++) {
        h += '<td><a href="javascript:' + n + '.pick(' + y + ',' + m + ',' + d + ')">' + d + '</a></td>';
        if ((first + d) % 7 == 0) h += '</tr><tr>';
    }
    h += '</tr></table><a href="javascript:' + n + '.pick(' + t.getFullYear() + ',' + t.getMonth() + ',' + t.getDate() + ')">' + this.oBtnTodayTitle
        + '</a> <a href="javascript:' + n + '.pick()">' + this.oBtnCancelTitle + '</a>';
    this.box.innerHTML = h;
};
function getDateString(input, cal) {
    cal.getDateString(input, cal);
}
