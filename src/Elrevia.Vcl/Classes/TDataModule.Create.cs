using System;
using System.ComponentModel;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes
{
    public partial class TDataModule
    {
        /// <summary>
        /// Creates the module (through the CreateNew constructor, told by a negative Dummy not to announce it
        /// yet), reads the form resources of its class and of the classes between it and TDataModule, runs
        /// OnCreate and announces the module.
        /// </summary>
        public TDataModule(Component AOwner)
            : this(AOwner, -1, null)
        {
            if (GetType() != typeof(TDataModule) && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
            {
                if (!Unit.InitInheritedComponent(this, MetaTDataModule.Instance))
                    throw EResNotFound.CreateFmt(EResNotFound.MetaEResNotFound.Instance,
                        Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SResNotFound"),
                        new object[] { TObjectHelper.ClassName(this) });
            }
            DoCreate();
            if (Unit.AddDataModule != null)
                Unit.AddDataModule(this);
        }
    }
}
