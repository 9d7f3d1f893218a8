// 购物车、结算与下单页面的脚本 (ShopCart.ascx, Payment.ascx, OrderInfo.ascx, OrderSuccess.ascx)
// 页面是 gb2312, 本文件不带编码说明地载入, 所以字符串中的中文写成 \u 转义.

// 赠品: ShopCart.ascx.cs 在页尾写入 data_Promotions[ID]、promotionIds[i]、isPromotion 与 isSelectedPresent
var data_Promotions = new Array();
var promotionIds = new Array();
var isPromotion = false;
var isSelectedPresent = false;

function data_promotion(id, spid, minConsumeMoney, appendGoodsMoney, consumeMoney, presentMode, goodsName, qty) {
    this.id = id;
    this.spid = spid;
    this.minConsumeMoney = minConsumeMoney;
    this.appendGoodsMoney = appendGoodsMoney;
    this.consumeMoney = consumeMoney;
    this.presentMode = presentMode;
    this.goodsName = goodsName;
    this.qty = qty;
}

// 按键时只接受符合正则的字符
function regInput(obj, reg, inputStr) {
    return reg.test(inputStr);
}

// 数量框只接受数字键与编辑键
function InputNum() {
    var k = window.event ? window.event.keyCode : 0;
    return (k >= 48 && k <= 57) || (k >= 96 && k <= 105) || k == 8 || k == 9 || k == 37 || k == 39 || k == 46;
}

// 勾选或取消一件赠品: 以选中的赠品 (结果ID,数量|...) 重新打开购物车, 由页面写入赠品 Cookie
function giftChecked(cb, id) {
    var p = data_Promotions[id];
    if (!p) return;
    if (cb.checked && p.consumeMoney < p.minConsumeMoney) {
        cb.checked = false;
        return;
    }
    var count = parseInt(document.getElementById(cb.id.replace(/cb(_\d+)?$/, "count$1")).value, 10);
    p.qty = cb.checked ? (count > 0 ? count : 1) : 0;
    var list = new Array();
    for (var i = 0; i < promotionIds.length; i++) {
        var q = data_Promotions[promotionIds[i]];
        if (q && q.qty > 0) list.push(q.id + "," + q.qty);
    }
    window.location = "ShopCart.aspx?promotionGoods=" + list.join("|");
}

// 赠品数量改变后: 数量至少为 1, 已选的赠品按新数量重新选
function checkSum(obj, id) {
    if (!(parseInt(obj.value, 10) > 0)) obj.value = 1;
    var cb = document.getElementById(obj.id.replace(/count(_\d+)?$/, "cb$1"));
    var p = data_Promotions[id];
    if (cb && cb.checked && p && p.qty != parseInt(obj.value, 10)) giftChecked(cb, id);
    return true;
}

// 进入结算前: 可选赠品而未选时请顾客确认
function checkPromotion() {
    if (isPromotion && !isSelectedPresent) {
        return confirm("\u60a8\u7684\u8d2d\u7269\u91d1\u989d\u5df2\u53ef\u83b7\u5f97\u8d60\u54c1\uff0c\u786e\u5b9a\u4e0d\u9009\u8d60\u54c1\u7ee7\u7eed\u7ed3\u7b97\u5417\uff1f");
    }
    return true;
}

// 提交时显示等候提示; check 为 true 时先做页面验证, 未通过则不显示
function ShowDiv(id, check, type) {
    if (check && typeof (Page_ClientValidate) == "function" && !Page_ClientValidate()) return;
    var div = document.getElementById(id);
    if (div) {
        div.innerHTML = type == 2 ? "\u6b63\u5728\u8f6c\u5230\u7f51\u4e0a\u652f\u4ed8\u5e73\u53f0\uff0c\u8bf7\u7a0d\u5019\u2026\u2026" : "\u6b63\u5728\u63d0\u4ea4\uff0c\u8bf7\u7a0d\u5019\u2026\u2026";
        div.style.display = "";
    }
}
