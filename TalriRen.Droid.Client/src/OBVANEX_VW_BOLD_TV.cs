using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace TalriRen.Droid.Client
{
	/// <summary>
	/// Volkswagen Bold Textview
	/// </summary>
	public class OBVANEX_VW_BOLD_TV : TextView
	{
		Context context;
		/// <summary>
		/// The typeface is read from the stored context, so this constructor must set the field
		/// before calling Initialize.
		/// </summary>
		public OBVANEX_VW_BOLD_TV(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			this.context = context;
			Initialize();
		}

		/// <summary>
		/// This overload also sets the context field before calling Initialize, so the typeface
		/// provider receives the context.
		/// </summary>
		public OBVANEX_VW_BOLD_TV(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			this.context = context;
			Initialize();
		}

		public OBVANEX_VW_BOLD_TV(IntPtr a, JniHandleOwnership b) : base(a, b)
		{
		}

		void Initialize()
		{
			Typeface = Utilities.TypeFaceProvider.VolkswagenBold(context);
		}
	}
}
