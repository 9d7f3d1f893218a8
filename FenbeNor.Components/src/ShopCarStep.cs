/*
 * Each StepN has the value N minus 1, so Step3 is 2.
 */
namespace FenbeNor.Components
{
    public enum ShopCarStep
    {
        Step1 = 0,
        Step2 = 1,
        Step3 = 2,
        Step4 = 3,
        Step5 = 4
    }

}
