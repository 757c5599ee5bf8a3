/*
 * Marks a special kind of customer; None is 0 and RetailCustomer is 1.
 */
namespace DaltaVio {
    public enum SpecialCustomers {
        None = 0,
        RetailCustomer = 1
    }
}
