/*
 * An EditText that applies the regular Helvetica typeface from TypeFaceProvider whenever it is
 * built from a context, whether in code or from layout XML. The JNI-handle constructor skips this
 * and leaves context null.
 */
using System;
using Android.Content;
using Android.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Graphics;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client.CustomViews
{
	public class OBVANEX_HelveticaET : EditText
	{
		private readonly Context context;

		public OBVANEX_HelveticaET(Context ctx) : base(ctx)
		{
			this.context = ctx;
			Initialize();
		}
		public OBVANEX_HelveticaET(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			this.context = context;
			Initialize();
		}

		/// <summary>
		/// Takes over an existing Java peer without calling Initialize, so no typeface is set on
		/// this path.
		/// </summary>
		public OBVANEX_HelveticaET(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
		/// <summary>
		/// The context field is set on this path too, so the font lookup gets the context.
		/// </summary>
		public OBVANEX_HelveticaET(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			this.context = context;
			Initialize();
		}

		private void Initialize()
		{
			this.Typeface = TypeFaceProvider.Helvetica(this.context, TypefaceStyle.Normal);
		}

	}
}
