// Stand-in for Xamarin.Forms' Android layer (Xamarin.Forms.Platform.Android): Forms.Init, the platform
// services, ExportRenderer, the renderer base classes and the activity that loads the app. Renderers come
// from Xamarin.Forms' own Registrar; each base renderer creates its native view and keeps it in step.
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using AndroidX.Fragment.App;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using AColor = Android.Graphics.Color;
using AView = Android.Views.View;
using AWidget = Android.Widget;

namespace Xamarin.Forms
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
	}

	public static class Forms
	{
		/// <summary>Sets the platform services and registers the app's renderers, dependency services and drawables.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Init(Context activity, Bundle bundle)
		{
			ResourceManager.Init(Assembly.GetCallingAssembly());
			Device.PlatformServices = new AndroidPlatformServices(activity);
			DependencyService.Register<ISystemResourcesProvider, ResourcesProvider>();
			Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
		}

		class ResourcesProvider : ISystemResourcesProvider
		{
			public IResourceDictionary GetSystemResources() => new ResourceDictionary();
		}

		/// <summary>The main thread is the calling thread; what a console cannot do is not supported.</summary>
		class AndroidPlatformServices : IPlatformServices
		{
			readonly Context _context;

			public AndroidPlatformServices(Context context) => _context = context;

			public bool IsInvokeRequired => false;
			public string RuntimePlatform => Device.Android;
			/// <summary>
			/// Always Light here; Xamarin.Forms on Android reads the theme from the device's
			/// night-mode setting.
			/// </summary>
			public OSAppTheme RequestedTheme => OSAppTheme.Light;
			/// <summary>
			/// Runs the action at once on the calling thread. Xamarin.Forms on Android posts it to
			/// the main looper instead, so there it runs later.
			/// </summary>
			public void BeginInvokeOnMainThread(Action action) => action();
			public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
			public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
				size switch { NamedSize.Micro => 10, NamedSize.Medium => 17, NamedSize.Large => 22, _ => 14 };
			public Color GetNamedColor(string name) => Color.Default;
			/// <summary>
			/// Gives an empty request here, where Xamarin.Forms measures the element's native view.
			/// </summary>
			public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
			public void OpenUriAction(Uri uri) => _context.StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(uri.OriginalString)));
			public string GetHash(string input) => throw new NotSupportedException();
			public string GetMD5Hash(string input) => throw new NotSupportedException();
			public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
			public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
			public Ticker CreateTicker() => throw new NotSupportedException();
			public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
			public void QuitApplication() => throw new NotSupportedException();
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public static class ColorExtensions
	{
		public static AColor ToAndroid(this Color self) =>
			new AColor((int)((uint)(self.A * 255) << 24 | (uint)(self.R * 255) << 16 | (uint)(self.G * 255) << 8 | (uint)(self.B * 255)));
	}

	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement) => (OldElement, NewElement) = (oldElement, newElement);

		public TElement OldElement { get; }
		public TElement NewElement { get; }
	}

	public interface IVisualElementRenderer : IRegisterable
	{
		AView View { get; }

		void SetElement(VisualElement element);
	}

	/// <summary>Finds the drawables of the app that called Forms.Init by file name in its Resource.Drawable.</summary>
	public static class ResourceManager
	{
		static Type _drawableClass;

		internal static void Init(Assembly app) => _drawableClass = Array.Find(app.GetTypes(), t => t.FullName.EndsWith("Resource+Drawable"));

		/// <summary>The drawable's id, the name's extension dropped; 0 when the app has none of that name.</summary>
		public static int GetDrawableByName(string name) => _drawableClass?.GetField(Path.GetFileNameWithoutExtension(name))?.GetRawConstantValue() as int? ?? 0;
	}

	public static class Platform
	{
		static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> Renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

		public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
		{
			var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context)
				?? throw new InvalidOperationException($"No renderer registered for {element.GetType()}");
			Renderers.AddOrUpdate(element, renderer);
			renderer.SetElement(element);
			return renderer;
		}

		public static IVisualElementRenderer GetRenderer(VisualElement element) => Renderers.TryGetValue(element, out var renderer) ? renderer : null;
	}

	public class FormsAppCompatActivity : global::Android.App.Activity
	{
		public FragmentManager SupportFragmentManager { get; } = new FragmentManager();

		protected void LoadApplication(Application application)
		{
			Application.Current = application;
			SetContentView(Platform.CreateRendererWithContext(application.MainPage, this).View);
		}
	}

	public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement
	{
		protected VisualElementRenderer(Context context) : base(context) { }

		public TElement Element { get; private set; }
		public AView View => this;

		/// <summary>Attaches the element (or detaches with null) and tells the renderer through OnElementChanged.</summary>
		public void SetElement(VisualElement element)
		{
			var oldElement = Element;
			if (oldElement != null)
				oldElement.PropertyChanged -= OnElementPropertyChanged;
			Element = (TElement)element;
			if (Element != null)
				Element.PropertyChanged += OnElementPropertyChanged;
			OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }

		protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
	}

	public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
	{
		protected ViewRenderer(Context context) : base(context) { }

		public TNativeView Control { get; private set; }

		protected virtual TNativeView CreateNativeControl() => (TNativeView)Activator.CreateInstance(typeof(TNativeView), Context);

		protected void SetNativeControl(TNativeView control)
		{
			Control = control;
			RemoveAllViews();
			AddView(control);
		}

		protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
		{
			if (e.NewElement != null && Control == null)
				SetNativeControl(CreateNativeControl());
		}
	}

	public class LabelRenderer : ViewRenderer<Label, AWidget.TextView>
	{
		public LabelRenderer(Context context) : base(context) { }
	}

	public class PickerRenderer : ViewRenderer<Picker, AWidget.EditText>
	{
		public PickerRenderer(Context context) : base(context) { }
	}

	public class TimePickerRenderer : ViewRenderer<TimePicker, AWidget.EditText>
	{
		public TimePickerRenderer(Context context) : base(context) { }
	}

	/// <summary>The native text follows the element's content when that is a string.</summary>
	public class RadioButtonRenderer : ViewRenderer<RadioButton, AWidget.RadioButton>
	{
		public RadioButtonRenderer(Context context) : base(context) { }

		protected override void OnElementChanged(ElementChangedEventArgs<RadioButton> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement != null)
				OnElementPropertyChanged(this, new PropertyChangedEventArgs(RadioButton.ContentProperty.PropertyName));
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == RadioButton.ContentProperty.PropertyName)
				Control.Text = Element.Content as string;
		}
	}

	public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
	{
		public WebViewRenderer(Context context) : base(context) { }

		protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement?.Source is UrlWebViewSource source)
				Control.LoadUrl(source.Url);
		}
	}
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
	/// <summary>A card view: the renderer is its own native view.</summary>
	public class FrameRenderer : VisualElementRenderer<Frame>
	{
		public FrameRenderer(Context context) : base(context) { }

		protected AView Control => this;
	}

	/// <summary>Each push and pop runs in a fragment transaction that SetupPageTransition prepares.</summary>
	public class NavigationPageRenderer : VisualElementRenderer<NavigationPage>
	{
		public NavigationPageRenderer(Context context) : base(context) { }

		protected override void OnElementChanged(ElementChangedEventArgs<NavigationPage> e)
		{
			if (e.NewElement is INavigationPageController controller)
			{
				controller.PushRequested += (sender, args) => SwitchContent(true);
				controller.PopRequested += (sender, args) => SwitchContent(false);
			}
		}

		void SwitchContent(bool isPush)
		{
			var transaction = ((FormsAppCompatActivity)Context).SupportFragmentManager.BeginTransaction();
			SetupPageTransition(transaction, isPush);
			transaction.Commit();
		}

		protected virtual void SetupPageTransition(FragmentTransaction transaction, bool isPush) { }
	}
}
