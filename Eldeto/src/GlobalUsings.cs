// Pub 是 Eldeto.Common 的上一层命名空间里的类, 全局命名空间的脚本也以 Pub.X 使用它
global using Pub = Eldeto.Pub;
