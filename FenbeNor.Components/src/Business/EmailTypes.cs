/*
 * Lists email kinds as values 0 to 5, from UserRegister to Consignment.
 */
namespace FenbeNor.Components.Business
{
    public enum EmailTypes
    {
        UserRegister = 0,
        GetbackPassword = 1,
        OrderCreate = 2,
        RepeatLeaveword = 3,
        GetPayment = 4,
        Consignment = 5
    }

}
