/*
 * Loads question-type manager classes by assembly and class name through reflection, and keeps one
 * instance per assembly-and-class key in a single lazily created factory. GetManager looks the key
 * up first, then on a miss repeats the lookup under a lock before creating and storing the
 * manager.
 */
using Evsano.API;
using Evsano.API.Entities;
using System.Collections.Generic;
using System.Reflection;

namespace MelviVio.Web.Controls.Manager
{
    public class QuestionTypeManagerFactory
    {
        private static QuestionTypeManagerFactory _instance;
        private IDictionary<string, IQuestionTypeManager> managers;

        public static QuestionTypeManagerFactory Instance
        {
            get
            {
                return _instance ?? (_instance = new QuestionTypeManagerFactory());
            }

        }

        private QuestionTypeManagerFactory()
        {
            this.managers = new Dictionary<string, IQuestionTypeManager>();
        }

        private string GetManagerKey(IQuestionType _type)
        {
            // For example, assembly "A" and class "B.C" give the key "A.B.C".
            return _type.ManagerAssemblyName + "." + _type.ManagerClassName;
        }

        public IQuestionTypeManager GetManager(IQuestionType _type)
        {
            IQuestionTypeManager manager = null;
            if (!this.managers.TryGetValue(GetManagerKey(_type), out manager))
            {
                lock (this.managers)
                {
                    // The second lookup inside the lock lets a thread reuse a manager another
                    // thread stored meanwhile, instead of Add throwing on the duplicate key.
                    if (!this.managers.TryGetValue(GetManagerKey(_type), out manager))
                    {
                        manager = this.CreateManager(_type);
                        this.managers.Add(GetManagerKey(_type), manager);
                    }
                }
            }
            return manager;
        }

        private IQuestionTypeManager CreateManager(IQuestionType _type)
        {
            // CreateInstance returns null when the class is not found, and null fails the check
            // below, so a missing class raises the same exception.
            var obj = Assembly.Load(_type.ManagerAssemblyName).CreateInstance(_type.ManagerClassName);
            if (!(obj is IQuestionTypeManager))
            {
                throw new System.Exception(string.Format("Manager defined in type '{0}' does not implement interface IQuestionTypeManager", _type.Name));
            }
            return (IQuestionTypeManager)obj;
        }
    }

}
