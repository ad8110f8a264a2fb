/*
 * Holds one filter expression; setting it makes the owning collection rebuild the combined row
 * filter.
 */
namespace Dalrilin
{
	public class Filter
	{
		FilterColection mother;
		string _filterstring = "";

		public Filter(FilterColection mother)
		{
			this.mother = mother;
		}

		public string FilterString
		{
			get
			{
				return _filterstring;
			}

			set
			{
				_filterstring = value;
				mother.Rebuild();
			}
		}
	}
}
