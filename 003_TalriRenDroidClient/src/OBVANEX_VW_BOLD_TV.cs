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
		/// This overload leaves the context field unset, so Initialize passes null to the typeface
		/// provider.
		/// </summary>
		public OBVANEX_VW_BOLD_TV(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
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
