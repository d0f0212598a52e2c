namespace Eldeto.Upgrade {
    // 牌型(4字节)
    public enum emCARDType {
    }
}
