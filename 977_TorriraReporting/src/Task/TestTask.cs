/*
 * Declares two empty classes in the task namespace, one serializable.
 */
namespace Torrira.Reporting.Task
{
    using System;

    [Serializable]
    public class TestTaskClass
    {
       
        
    }

    
    public class TestTaskClassManager
    {

        
    }
}
