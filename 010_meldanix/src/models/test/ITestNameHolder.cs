/*
 * Marks an object that carries a readable and writable test name.
 */
namespace meldanix.models.test {
    public interface ITestNameHolder
    {
        string TestName { get; set; }
    }
}
