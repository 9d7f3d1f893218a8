// 商品图片：商品详细页点小图打开多图页（showBigImage），多图页（GoodsImage）点小图换大图。
// 页面给出 goodsID、goodsImageUrl（详细页）或 index、bigImages（多图页），以及小图编号 imgs['img' + i]。

function showBigImage(i) {
    window.open(goodsImageUrl.replace("$index$", i));
}

function downLoadImage() {
    window.onload = function () {
        showBigImageForGoodsImagePage(index, window);
    };
}

function showBigImageForGoodsImagePage(i, w) {
    var big = document.getElementById("BigImage");
    if (big && bigImages[i]) {
        big.src = bigImages[i];
        index = i;
    }
}

function imageOver(i, w) {
    var o = document.getElementById(imgs["img" + i]);
    if (o) o.style.border = "1px solid #f60";
}

function imageOut(i, w) {
    var o = document.getElementById(imgs["img" + i]);
    if (o) o.style.border = "";
}
