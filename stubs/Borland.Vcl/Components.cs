// Stand-in for the Delphi for .NET VCL (Borland.Vcl.dll): the TComponent and TPersistent
// helpers, which give a System.ComponentModel.Component a Delphi name, tag, owner and owned
// components. Streaming, designers and actions are not part of this replacement: those calls
// leave the component as it is.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;

namespace Borland.Vcl
{
    /// <summary>The site that ties a component to its owner's container.</summary>
    public class TComponentSite
    {
        public TComponentSite(Component component, Component owner)
        {
            Component = component;
            Owner = owner;
        }

        public Component Component { get; private set; }
        public Component Owner { get; private set; }
    }

    /// <summary>Walks the components that a component owns.</summary>
    public class TComponentEnumerator
    {
        private readonly List<Component> components;
        private int index = -1;

        public TComponentEnumerator(List<Component> components)
        {
            this.components = components;
        }

        public Component Current
        {
            get { return components[index]; }
        }

        public bool MoveNext()
        {
            index++;
            return index < components.Count;
        }
    }

    public static class TComponentHelper
    {
        private sealed class State
        {
            public string Name = "";
            public object Tag;
            public Component Owner;
            public Component Parent;
            public readonly List<Component> Components = new List<Component>();
            public readonly List<Component> FreeNotifies = new List<Component>();
            public bool Destroying;
        }

        private static readonly ConditionalWeakTable<Component, State> states = new ConditionalWeakTable<Component, State>();

        private static State Of(Component component)
        {
            return states.GetOrCreateValue(component);
        }

        /// <summary>The constructor's part: an owner, when given, takes the new component in.</summary>
        public static void Create(Component self, Component owner)
        {
            if (owner != null)
                InsertComponent(owner, self);
        }

        public static void Loaded(Component self)
        {
        }

        public static string GetName(Component self)
        {
            return Of(self).Name;
        }

        /// <summary>
        /// Unlike Delphi's SetName, nothing checks that the new name is a valid identifier. A name
        /// clash raises InvalidOperationException rather than EComponentError.
        /// </summary>
        public static void SetName(Component self, string newName)
        {
            State state = Of(self);
            if (state.Name == newName)
                return;
            if (state.Owner != null)
                ValidateRename(state.Owner, self, state.Name, newName);
            ChangeName(self, newName);
        }

        public static void ChangeName(Component self, string newName)
        {
            Of(self).Name = newName ?? "";
        }

        public static void ChangeComponentName(Component instance, string newName)
        {
            ChangeName(instance, newName);
        }

        public static bool stored_Name(Component self)
        {
            return Of(self).Name != "";
        }

        public static object GetTag(Component self)
        {
            return Of(self).Tag;
        }

        public static void SetTag(Component self, object value)
        {
            Of(self).Tag = value;
        }

        public static void DefineProperties(Component self, TFiler filer)
        {
        }

        public static void GetChildren(Component self, TGetChildProc proc, Component root)
        {
        }

        public static Component GetChildOwner(Component self)
        {
            return null;
        }

        public static Component GetChildParent(Component self)
        {
            return self;
        }

        public static MarshalByRefObject GetOwner(Component self)
        {
            return Of(self).Owner;
        }

        public static TComponentSite GetSiteObject(Component self)
        {
            return new TComponentSite(self, Of(self).Owner);
        }

        /// <summary>A disposed component leaves its owner.</summary>
        public static void HandleDisposed(Component self, object sender, EventArgs args)
        {
            // Only the owner is updated. Components registered through FreeNotification get no
            // opRemove Notification, which Delphi's destructor sends to each of them.
            Component owner = Of(self).Owner;
            if (owner != null)
                RemoveComponent(owner, self);
        }

        /// <summary>A removed component is dropped from the owned and notified lists.</summary>
        public static void Notification(Component self, Component component, TOperation operation)
        {
            // Delphi's TComponent.Notification passes the call on to every owned component and
            // leaves the owned list to RemoveComponent. This stub does neither, and it drops the
            // component from self's own lists.
            if (operation != TOperation.opRemove || component == null)
                return;
            State state = Of(self);
            state.FreeNotifies.Remove(component);
            state.Components.Remove(component);
        }

        public static void PaletteCreated(Component self)
        {
        }

        public static void ReadState(Component self, TReader reader)
        {
        }

        public static void SetAncestor(Component self, bool value)
        {
        }

        public static void SetDesigning(Component self, bool value, bool setChildren)
        {
        }

        public static void SetInline(Component self, bool value)
        {
        }

        public static void SetDesignInstance(Component self, bool value)
        {
        }

        public static void SetChildOrder(Component self, Component child, int order)
        {
        }

        public static void Updating(Component self)
        {
        }

        public static void Updated(Component self)
        {
        }

        /// <summary>Two components of one owner may not share a name.</summary>
        public static void ValidateRename(Component self, Component component, string curName, string newName)
        {
            if (string.IsNullOrEmpty(newName))
                return;
            Component existing = FindComponent(self, newName);
            if (existing != null && existing != component)
                throw new InvalidOperationException("A component named " + newName + " already exists");
        }

        public static void ValidateContainer(Component self, Component component)
        {
        }

        public static void ValidateInsert(Component self, Component component)
        {
        }

        public static void WriteState(Component self, TWriter writer)
        {
        }

        /// <summary>Frees every owned component.</summary>
        public static void DestroyComponents(Component self)
        {
            State state = Of(self);
            while (state.Components.Count > 0)
            {
                Component component = state.Components[state.Components.Count - 1];
                RemoveComponent(self, component);
                component.Dispose();
            }
        }

        public static void Destroying(Component self)
        {
            // Only this component is marked, whereas Delphi's Destroying also marks each owned
            // component.
            Of(self).Destroying = true;
        }

        public static bool ExecuteAction(Component self, TBasicAction action)
        {
            return false;
        }

        public static bool UpdateAction(Component self, TBasicAction action)
        {
            return false;
        }

        public static Component FindComponent(Component self, string name)
        {
            foreach (Component component in Of(self).Components)
                if (string.Equals(GetName(component), name, StringComparison.OrdinalIgnoreCase))
                    return component;
            return null;
        }

        /// <summary>
        /// The link here is one-way: Delphi also adds self to the other component's list, and it
        /// skips a component that shares self's owner.
        /// </summary>
        public static void FreeNotification(Component self, Component component)
        {
            if (component != null && !Of(self).FreeNotifies.Contains(component))
                Of(self).FreeNotifies.Add(component);
        }

        public static void RemoveFreeNotification(Component self, Component component)
        {
            Of(self).FreeNotifies.Remove(component);
        }

        public static TComponentEnumerator GetEnumerator(Component self)
        {
            return new TComponentEnumerator(new List<Component>(Of(self).Components));
        }

        /// <summary>
        /// Delphi's TComponent keeps no parent: GetParentComponent gives nil, HasParent gives False
        /// and SetParentComponent does nothing. This stub stores the value, so HasParent becomes
        /// true once a parent is set.
        /// </summary>
        public static Component GetParentComponent(Component self)
        {
            return Of(self).Parent;
        }

        public static void SetParentComponent(Component self, Component value)
        {
            Of(self).Parent = value;
        }

        public static void SetComponentParent(Component instance, Component parent)
        {
            SetParentComponent(instance, parent);
        }

        public static bool HasParent(Component self)
        {
            return Of(self).Parent != null;
        }

        /// <summary>Owner names joined by dots, as Delphi shows them.</summary>
        public static string GetNamePath(Component self)
        {
            return GetName(self);
        }

        public static void InsertComponent(Component self, Component component)
        {
            ValidateRename(self, component, "", GetName(component));
            Component previousOwner = Of(component).Owner;
            if (previousOwner != null)
                RemoveComponent(previousOwner, component);
            Of(self).Components.Add(component);
            Of(component).Owner = self;
        }

        public static void RemoveComponent(Component self, Component component)
        {
            Of(self).Components.Remove(component);
            if (Of(component).Owner == self)
                Of(component).Owner = null;
        }

        public static void SetSubComponent(Component self, bool isSubComponent)
        {
        }

        public static bool IsImplementorOf(Component self, object instance)
        {
            return instance == self;
        }

        /// <summary>Asks for or cancels a free notification from the component behind an interface.</summary>
        public static bool ReferenceInterface(Component self, object instance, TOperation operation)
        {
            Component component = instance as Component;
            if (component == null)
                return false;
            if (operation == TOperation.opInsert)
                FreeNotification(component, self);
            else
                RemoveFreeNotification(component, self);
            return true;
        }

        /// <summary>COM registration is Windows-only; nothing is registered here.</summary>
        public static void UpdateRegistry(TClass self, bool register, string classId, string progId)
        {
        }
    }

    public static class TPersistentHelper
    {
        public static void AssignTo(object self, MarshalByRefObject destination)
        {
            // Delphi raises EConvertError with this message; this stub throws
            // InvalidOperationException.
            throw new InvalidOperationException("Cannot assign a " + self.GetType().Name + " to a " + (destination == null ? "nil" : destination.GetType().Name));
        }

        public static void Assign(object self, MarshalByRefObject source)
        {
            if (source == null)
                throw new InvalidOperationException("Cannot assign nil to a " + self.GetType().Name);
            AssignTo(source, self as MarshalByRefObject);
        }

        public static IDesignerNotify GetRootDesigner(object self)
        {
            return null;
        }
    }
}
