/*
 * Builds metaclass objects (class references) for the parser's classes. Every nested class's
 * constructor records, in FInstanceTypeHandle, the type handle of the class it describes. f and h
 * also create one instance in their static constructors and keep it in a static TClass field. m
 * points FClassParent at f's instance, which links the TFonctionMatrice metaclass to the
 * TElementSyntaxique one.
 */
using System;
using Borland.Delphi;

namespace uLegacyParser
{
    // The metaclasses (class references) of the classes whose declarations the other files
    // derive from, and the static fields that hold each class's shared metaclass instance.

    internal partial class TElementSyntaxique
    {
        public class f : __na21253d601aa31a4612b438b
        {
            internal static TClass eb;

            public f()
            {
                FInstanceTypeHandle = typeof(TElementSyntaxique).TypeHandle;
            }

            static f()
            {
                // The static constructor runs once, before the first use of f, so eb holds the one
                // shared metaclass object.
                eb = new f();
            }
        }
    }

    internal partial class TFonctionMatrice
    {
        public class m : TElementSyntaxique.f
        {
            public m()
            {
                FInstanceTypeHandle = typeof(TFonctionMatrice).TypeHandle;
                // Reading f.eb runs f's static constructor first, so the parent link is never
                // taken from an unset field.
                FClassParent = TElementSyntaxique.f.eb;
            }
        }
    }

    internal partial class TParseurPile
    {
        public class e : __na21253d601aa31a4612b438b
        {
            public e()
            {
                FInstanceTypeHandle = typeof(TParseurPile).TypeHandle;
            }
        }
    }

    internal partial class EParserException
    {
        public class h : __na21253d601aa31a4612b438b
        {
            internal static TClass ed;

            public h()
            {
                FInstanceTypeHandle = typeof(EParserException).TypeHandle;
            }

            static h()
            {
                ed = new h();
            }
        }
    }

    internal partial class ESyntaxeException
    {
        internal static TClass ib;

        public ESyntaxeException()
        {
        }

        /// <summary>
        /// The message and inner exception go straight to the base exception's constructors.
        /// </summary>
        public ESyntaxeException(string message) : base(message)
        {
        }

        public ESyntaxeException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    internal partial class TParentheseOuvrante
    {
        internal static TClass ic;
    }
}
