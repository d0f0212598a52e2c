namespace Eldeto.Upgrade {
    // 花色类别(4字节): 红色或黑色
    public enum emCOLORKind {
    }
}
