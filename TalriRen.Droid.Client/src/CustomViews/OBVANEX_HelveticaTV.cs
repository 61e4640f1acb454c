/*
 * TextView that applies the provider's normal-style typeface when built from a context, and keeps
 * the default face if loading that typeface throws.
 */
using Android.Content;
using Android.Util;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client.CustomViews
{
	public class OBVANEX_HelveticaTV : TextView
	{
		private readonly Context context;

		public OBVANEX_HelveticaTV(Context ctx) : base(ctx)
		{
			this.context = ctx;
			Initialize();
		}

		public OBVANEX_HelveticaTV(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			this.context = context;
			Initialize();
		}

		/// <summary>
		/// This constructor also stores the context before Initialize passes it on.
		/// </summary>
		public OBVANEX_HelveticaTV(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			this.context = context;
			Initialize();
		}

		/// <summary>
		/// The runtime uses this constructor when wrapping an existing Java view. It skips
		/// Initialize, so no typeface is set here and context stays null.
		/// </summary>
		public OBVANEX_HelveticaTV(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		private void Initialize()
		{
			try
			{
				this.Typeface = TypeFaceProvider.Helvetica(this.context, TypefaceStyle.Normal);
			}
			catch (System.Exception)
			{
			}
		}
	}
}
