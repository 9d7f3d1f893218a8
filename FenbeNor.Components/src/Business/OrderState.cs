/*
 * Order states start at 1, so default value 0 matches no member.
 */
namespace FenbeNor.Components.Business
{
    public enum OrderState
    {
        Unsure = 1,
        WaitForPay = 2,
        Paied = 3,
        Delivered = 4,
        Cancel = 5
    }

}
