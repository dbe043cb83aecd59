// Stand-in for Blazored.Modal (not served): CascadingBlazoredModal hands an IModalService down to
// its content and shows each requested component in a modal box above it until it is closed or
// cancelled through the cascaded BlazoredModalInstance.
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Blazored.Modal.Services
{
    public class ModalResult
    {
        public bool Cancelled { get; private set; }

        public static ModalResult Ok() => new ModalResult();

        public static ModalResult Cancel() => new ModalResult { Cancelled = true };
    }

    public interface IModalReference
    {
        Task<ModalResult> Result { get; }
    }

    public interface IModalService
    {
        IModalReference Show<T>(string title, ModalOptions options) where T : IComponent;
    }
}

namespace Blazored.Modal
{
    public class ModalOptions
    {
        public bool? HideHeader { get; set; }
    }

    /// <summary>
    /// Handed to the component shown in a modal, so it can close it.
    /// </summary>
    public class BlazoredModalInstance : IModalReference
    {
        private readonly CascadingBlazoredModal host;
        private readonly TaskCompletionSource<ModalResult> result = new TaskCompletionSource<ModalResult>(TaskCreationOptions.RunContinuationsAsynchronously);

        internal BlazoredModalInstance(CascadingBlazoredModal host, Type componentType, string title, ModalOptions options)
        {
            this.host = host;
            ComponentType = componentType;
            Title = title;
            Options = options ?? new ModalOptions();
        }

        internal Type ComponentType { get; }
        internal string Title { get; }
        internal ModalOptions Options { get; }

        public Task<ModalResult> Result => result.Task;

        public Task CloseAsync() => CloseAsync(ModalResult.Ok());

        public Task CancelAsync() => CloseAsync(ModalResult.Cancel());

        public Task CloseAsync(ModalResult modalResult)
        {
            host.Remove(this);
            result.TrySetResult(modalResult);
            return Task.CompletedTask;
        }
    }

    public class CascadingBlazoredModal : ComponentBase, IModalService
    {
        private readonly List<BlazoredModalInstance> modals = new List<BlazoredModalInstance>();

        [Parameter] public RenderFragment ChildContent { get; set; }

        public IModalReference Show<T>(string title, ModalOptions options) where T : IComponent
        {
            var modal = new BlazoredModalInstance(this, typeof(T), title, options);
            modals.Add(modal);
            InvokeAsync(StateHasChanged);
            return modal;
        }

        internal void Remove(BlazoredModalInstance modal)
        {
            modals.Remove(modal);
            InvokeAsync(StateHasChanged);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<IModalService>>(0);
            builder.AddComponentParameter(1, "Value", (IModalService)this);
            builder.AddComponentParameter(2, "IsFixed", true);
            builder.AddComponentParameter(3, "ChildContent", ChildContent);
            builder.CloseComponent();

            // A modal box closes here only through CloseAsync or CancelAsync on the cascaded
            // instance. Unlike the library, a click on the background does not cancel it, and the
            // header holds just the title, with no close button.
            foreach (var modal in modals.ToArray())
            {
                builder.OpenElement(4, "div");
                builder.SetKey(modal);
                builder.AddAttribute(5, "class", "blazored-modal-container");
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "blazored-modal");
                if (modal.Options.HideHeader != true)
                {
                    builder.OpenElement(8, "h3");
                    builder.AddContent(9, modal.Title);
                    builder.CloseElement();
                }
                builder.OpenComponent<CascadingValue<BlazoredModalInstance>>(10);
                builder.AddComponentParameter(11, "Value", modal);
                builder.AddComponentParameter(12, "IsFixed", true);
                builder.AddComponentParameter(13, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent(14, modal.ComponentType);
                    content.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
    }
}
