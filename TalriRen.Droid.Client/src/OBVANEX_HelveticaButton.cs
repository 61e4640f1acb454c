/*
 * A button that sets the normal-style Helvetica typeface from TypeFaceProvider as it is built,
 * whether created in code or inflated from a layout with attributes and an optional default style.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using TalriRen.Droid.Client.Utilities;

namespace TalriRen.Droid.Client
{
	public class OBVANEX_HelveticaButton : Button
	{
		private Context context;

		public OBVANEX_HelveticaButton(Context context) : base(context)
		{
			this.context = context;
			this.Initialize();
		}

		/// <summary>
		/// Every constructor stores the context before calling Initialize.
		/// </summary>
		public OBVANEX_HelveticaButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			this.context = context;
			this.Initialize();
		}

		public OBVANEX_HelveticaButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			this.context = context;
			this.Initialize();
		}

		private void Initialize()
		{
			// Uses the stored context field, so this only works after a constructor has assigned
			// it.
			this.Typeface = TypeFaceProvider.Helvetica(this.context, TypefaceStyle.Normal);
		}
	}
}
