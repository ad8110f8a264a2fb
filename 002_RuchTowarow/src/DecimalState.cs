/*
 * Mutable holder for one decimal, shared by reference between users.
 */
namespace RuchTowarow
{
    public class DecimalState
    {

        public decimal Value;

    }
}
