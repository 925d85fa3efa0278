/*
 * Defines an internal link type that derives from TWinControlActionLink and adds no behaviour of
 * its own. Its nested meta class records the type handle, links to the parent meta class and
 * creates a link for a client through the factory override. The static constructor runs Unit's
 * static constructor first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.ListActns
{
    using Elrevia.Vcl.Controls;

    internal class TWinControlActionLinkType : TWinControlActionLink
    {
        static TWinControlActionLinkType() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        public TWinControlActionLinkType(System.Object AClient)
            : base(AClient)
        {
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        protected internal class MetaTWinControlActionLinkType : TWinControlActionLink.MetaTWinControlActionLink
        {
            public static TWinControlActionLinkType.MetaTWinControlActionLinkType Instance = new global::Elrevia.Vcl.ListActns.TWinControlActionLinkType.MetaTWinControlActionLinkType();

            public  MetaTWinControlActionLinkType()
            {
                FInstanceTypeHandle = typeof(global::Elrevia.Vcl.ListActns.TWinControlActionLinkType).TypeHandle;
                FClassParent = Elrevia.Vcl.Controls.TWinControlActionLink.MetaTWinControlActionLink.Instance;
            }

            static MetaTWinControlActionLinkType() => RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ListActns.TWinControlActionLinkType).TypeHandle);
            public override object __n44d8890f883820620ec58307(object AClient) => new global::Elrevia.Vcl.ListActns.TWinControlActionLinkType(AClient);
        }
    }
}
