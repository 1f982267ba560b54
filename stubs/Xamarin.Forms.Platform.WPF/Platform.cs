// Stand-in for the Xamarin.Forms WPF platform, which no package registry serves: only the members
// this project's renderers and start call. Renderers are found through the ExportRenderer
// attributes, get their Forms element and make their WPF control, whose size lays the element out.
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        /// <summary>Installs the Forms platform stand-in and registers the exported renderers.</summary>
        public static void Init()
        {
            Xamarin.Forms.PlatformServices.PlatformServices.Init();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }
    }
}

namespace Xamarin.Forms.Platform.WPF
{
    public interface IVisualElementRenderer : IRegisterable
    {
        FrameworkElement GetNativeElement();
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public TElement OldElement { get; }
        public TElement NewElement { get; }

        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }
    }

    public class ViewRenderer<TView, TNative> : IVisualElementRenderer where TView : View where TNative : FrameworkElement
    {
        public TView Element { get; private set; }
        public TNative Control { get; private set; }

        public FrameworkElement GetNativeElement()
        {
            return Control;
        }

        public void SetElement(VisualElement element)
        {
            TView old = Element;
            Element = (TView)element;
            Platform.SetRenderer(element, this);
            OnElementChanged(new ElementChangedEventArgs<TView>(old, Element));
        }

        /// <summary>The control's size lays the element out, as the platform would.</summary>
        protected void SetNativeControl(TNative control)
        {
            Control = control;
            control.SizeChanged += (s, e) => Element?.Layout(new Rectangle(0, 0, e.NewSize.Width, e.NewSize.Height));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }
    }

    public static class Platform
    {
        static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> _Renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

        public static IVisualElementRenderer GetRenderer(VisualElement element)
        {
            return _Renderers.TryGetValue(element, out IVisualElementRenderer r) ? r : null;
        }

        public static void SetRenderer(VisualElement element, IVisualElementRenderer renderer)
        {
            _Renderers.Remove(element);
            _Renderers.Add(element, renderer);
        }

        /// <summary>Makes the registered renderer of the element's type and hands it the element.</summary>
        public static IVisualElementRenderer CreateRenderer(VisualElement element)
        {
            IVisualElementRenderer r = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element);
            r.SetElement(element);
            return r;
        }
    }
}
