/*
 * Declares an empty engine class whose constructor does nothing.
 */
namespace meldanix.models.engine
{
    class DiagnosticTest
    {
        public DiagnosticTest()
        {
        }
    }
}
