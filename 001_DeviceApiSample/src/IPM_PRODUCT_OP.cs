/// <summary>
/// Five named values backed by int, numbered 0 through 4 in declaration order.
/// </summary>
internal enum IPM_PRODUCT_OP : int
{
    IPM_OP_D0CS = 0,
    IPM_OP_104MHZ,
    IPM_OP_416MHZ,
    IPM_OP_624MHZ,
    IPM_OP_806MHZ,
};
