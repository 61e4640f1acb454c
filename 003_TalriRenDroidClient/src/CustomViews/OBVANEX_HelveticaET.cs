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

		public OBVANEX_HelveticaET(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
		/// <summary>
		/// The context field stays null on this path, so the font lookup gets a null context.
		/// </summary>
		public OBVANEX_HelveticaET(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		private void Initialize()
		{
			this.Typeface = TypeFaceProvider.Helvetica(this.context, TypefaceStyle.Normal);
		}

	}
}
