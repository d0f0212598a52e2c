namespace Eldeto.Upgrade {
    // 规则状态(4字节)
    public enum emRULEStatus {
        /// <summary>
        /// Zero is the default, so a fresh status reads as no rule set yet.
        /// </summary>
        rsNoRule = 0,       // 还没有规则, 房主要设置
        rsUnSeted = 1,      // 房主给出的规则, 待服务端设置
    }
}
