/*
 * Reasons for a rule change; only the client-side adjustment is defined.
 */
namespace Eldeto.Upgrade {
    // 规则调整原因(4字节)
    public enum emRULEReason {
        rrClient = 0,       // 客户端(房主)调整
    }
}
