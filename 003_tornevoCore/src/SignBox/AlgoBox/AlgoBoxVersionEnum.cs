/*
 * Numbers two AlgoBox versions from 1, so the default value 0 names neither.
 */
namespace tornevo.Core.SignBox.AlgoBox
{
    public enum AlgoBoxVersionEnum
    {
        algobox_webupdate=1,
        algobox3_2024=2
    }
}
