/*
 * Feeds the BadgeDto items in Badges to an Android adapter view. A new BadgeCell is built when no
 * view is offered for reuse, and a recycled cell is rebound through SetView.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Square.Picasso;
using Telerik.Widget.Primitives.Magnifier;
using TalriRen.Core.Dtos;

namespace TalriRen.Droid.Client
{
	public class BadgesAdapter : BaseAdapter<BadgeDto>
	{
		private readonly Activity _context;
		public List<BadgeDto> Badges { get; set; }

		public readonly Dictionary<string, Badge> Cache = new Dictionary<string, Badge>(); 

		public BadgesAdapter(Activity context, List<BadgeDto> badges)
		{
			_context = context;
			Badges = badges;
		}

		/// <summary>
		/// Row ids are just positions, so an id follows the slot and not the badge when Badges
		/// changes.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			BadgeDto item = Badges[position];
			BadgeCell cell;
			if (convertView == null)
			{
				cell = new BadgeCell(parent.Context, item);
			}
			else
			{
				// The cast assumes every recycled view is a BadgeCell from this adapter; any other
				// view type throws InvalidCastException.
				cell = (BadgeCell)convertView;
				cell.SetView(item);
			}
			return cell;
		}

		public override int Count
		{
			get { return Badges.Count; }
		}

		public override BadgeDto this[int position]
		{
			get { return Badges[position]; }
		}
	}
}
