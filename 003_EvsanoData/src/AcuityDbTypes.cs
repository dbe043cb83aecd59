/*
 * Names the kinds of client database that a connection string can be requested for.
 */
namespace Evsano.Data {
    public enum AcuityDbTypes {
        A4S,
        VRP,
        Reporting,
        SAT,
        A4RPT,
        A4PNL
    }
}
