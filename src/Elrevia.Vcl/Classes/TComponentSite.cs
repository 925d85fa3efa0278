/*
 * Ties a component to its owner as that component's site. It reports the owner's site as its
 * container, exposes the stored name and design-mode flag, and answers no services. Adding and
 * removing children goes to TComponentHelper, with the site's own component as the parent. The
 * child list is copied into a new ComponentCollection on each request. A nested meta class keeps
 * one shared instance and builds new sites, and the static constructors chain so that Unit is
 * initialized before either type is used.
 */
namespace Elrevia.Vcl.Classes {

    using System;
    
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    public partial class TComponentSite : System.ComponentModel.ISite, System.IServiceProvider {
                /// <summary>
                /// Yields the owner's site only when it is itself an IContainer. With no owner, or
                /// an owner whose site is null or a plain ISite, the result is null.
                /// </summary>
                internal System.ComponentModel.IContainer get_Container() {
            return (FOwner != null && FOwner.Site is System.ComponentModel.IContainer) ? ((System.ComponentModel.IContainer)(FOwner.Site)) : default(System.ComponentModel.IContainer);
        }
        
        protected internal System.ComponentModel.IComponent get_Component() {            
            return FComponent;
        }
        
        protected internal bool get_DesignMode() {            
            return FDesignMode;
        }

    protected internal string get_Name() {            
            return FName;
        }
    
        protected internal void set_Name(string Value) {            
            FName = Value;
        }
        
        /// <summary>
        /// Returns null for every service type, so nothing can be obtained through this site.
        /// </summary>
        protected internal object GetService(System.Type serviceType) {            
            return null;
        }
        
        /// <summary>
        /// Explicit IServiceProvider member that forwards to the method above, so interface callers
        /// also get null.
        /// </summary>
        object System.IServiceProvider.GetService(System.Type serviceType) {
    return GetService(serviceType);
        }
        
        /// <summary>
        /// The site's own component becomes the parent. Both arguments are cast with as, so the
        /// helper receives null for any IComponent that is not a Component.
        /// </summary>
        protected internal void Add(System.ComponentModel.IComponent Component) {            
            TComponentHelper.InsertComponent((FComponent as System.ComponentModel.Component), (Component as System.ComponentModel.Component));
        }
    /// <summary>
    /// The name is set through the TComponentHelper class helper before insertion, so the child
    /// already carries it when InsertComponent runs.
    /// </summary>
    protected internal void Add(System.ComponentModel.IComponent Component, string Name) {            
            System.ComponentModel.Component o = (Component as System.ComponentModel.Component);
            (Elrevia.Delphi.System.Unit.GetClassHelper(o, typeof(TComponentHelper)) as IVclComponent).set_Name(Name);
            Add(Component);
        }
        
        protected internal void Remove(System.ComponentModel.IComponent Component) {            
            TComponentHelper.RemoveComponent((FComponent as System.ComponentModel.Component), (Component as System.ComponentModel.Component));
        }
        
        protected internal ComponentCollection Get_Components() {            
            int Count = FComponents.Count;
            // A negative count would make the array allocation throw, so it is clamped to zero and
            // the result is an empty collection.
            if (Count < 0) {
                Count = 0;
            }
            // A fresh array is filled on every call, so later adds or removes do not alter a
            // collection that was already returned.
            System.ComponentModel.IComponent[] Result = new System.ComponentModel.IComponent[Count];
            for (int I = 0; I < FComponents.Count; I++) {
                Result[I] = (FComponents[I] as System.ComponentModel.IComponent);
            }
            return new ComponentCollection(Result);
        }
            

        /// <summary>
        /// Free and the class-level queries below all delegate to TObjectHelper, passing either
        /// this instance or the meta class as Self.
        /// </summary>
        public void Free() {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public Elrevia.Delphi.System.TMetaClass ClassType() {
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }

        public static string ClassName(MetaTComponentSite Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
        }

        public static bool ClassNameIs(MetaTComponentSite Self, [In] string Name) {
            return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TMetaClass))]
        public static Elrevia.Delphi.System.TMetaClass ClassParent(MetaTComponentSite Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
        }

        public static System.Type ClassInfo(MetaTComponentSite Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
        }

        public static bool InheritsFrom(MetaTComponentSite Self, Elrevia.Delphi.System.TMetaClass AClass) {
            return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(MetaTComponentSite Self, [In] string AName) {
            return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
        }

        public static string MethodName(MetaTComponentSite Self, System.Reflection.MemberInfo ACode) {
            return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName) {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message) {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Runs the Unit type's static constructor before this class is first used.
        /// </summary>
        static TComponentSite() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public partial class MetaTComponentSite : Elrevia.Delphi.System.TMetaClass {
            public MetaTComponentSite() {
                FInstanceTypeHandle = typeof(TComponentSite).TypeHandle;
            }

            /// <summary>
            /// Creates the shared meta instance in adb, then runs TComponentSite's static
            /// constructor. Touching the meta class therefore also initializes the site class and,
            /// through it, Unit.
            /// </summary>
            static MetaTComponentSite() {
                adb = new MetaTComponentSite();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TComponentSite).TypeHandle);
            }
                        
                        /// <summary>
                        /// Builds a new site for AInstance with AOwner as its owner. Because it is
                        /// virtual, a derived meta class can supply its own construction.
                        /// </summary>
                        public virtual object __n44d8890f883820620ec58307(System.ComponentModel.Component AInstance, System.ComponentModel.Component AOwner) {
                                return new TComponentSite(AInstance, AOwner);
            }
        }
    }
}
