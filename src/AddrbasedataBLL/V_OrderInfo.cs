/*
 * Exposes the data-access V_OrderInfo members through the business layer unchanged.
 */
using AddrbasedataDAL;
using AddrbasedataModel;

namespace AddrbasedataBLL
{
    public class V_OrderInfo : AddrbasedataDAL.V_OrderInfo
    {
    }
}
