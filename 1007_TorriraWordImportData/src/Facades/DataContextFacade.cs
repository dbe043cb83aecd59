/*
 * Base class that gives each facade the shared DataContext it reads settings and session ids from.
 */
namespace Torrira.WordImport.Data.Facades;

public class DataContextFacade(DataContext context)
{
    protected DataContext Context { get; set; } = context;
}
