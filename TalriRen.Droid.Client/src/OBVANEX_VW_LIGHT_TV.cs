using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace TalriRen.Droid.Client
{
	/// <summary>
	/// Volkswagen Light Textview
	/// </summary>
	public class OBVANEX_VW_LIGHT_TV : TextView
	{
		readonly Context context;
		/// <summary>
		/// The typeface is read from the stored context, so this constructor must set the field
		/// before calling Initialize.
		/// </summary>
		public OBVANEX_VW_LIGHT_TV(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			this.context = context;
			Initialize();
		}

		/// <summary>
		/// This overload sets the context field before Initialize passes it to the typeface
		/// provider.
		/// </summary>
		public OBVANEX_VW_LIGHT_TV(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			this.context = context;
			Initialize();
		}

		public OBVANEX_VW_LIGHT_TV(IntPtr a, JniHandleOwnership b) : base(a, b)
		{
		}

		void Initialize()
		{
			Typeface = Utilities.TypeFaceProvider.VolkswagenNormal(context);
		}
	}

}
