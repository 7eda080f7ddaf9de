using TalviVel.Common;

namespace TalviVel.Kernel
{
	internal sealed partial class NameGenerator
	{
		/// <summary>
		/// Male first names, separated by '|'.
		/// </summary>
		private const string FIRST_MALE = "James|John|Robert|Michael|William|David|Richard|Joseph|Thomas|Charles|Daniel|Matthew|Anthony|Mark|Donald|Steven|Paul|Andrew|Joshua|Kenneth|Kevin|Brian|George|Edward|Ronald|Timothy|Jason|Jeffrey|Ryan|Jacob|Gary|Nicholas|Eric|Jonathan|Stephen|Larry|Justin|Scott|Frank|Benjamin|Samuel|Gregory|Patrick|Peter|Henry|Arthur|Walter|Harold";
		/// <summary>
		/// Female first names, separated by '|'.
		/// </summary>
		private const string FIRST_FEMALE = "Mary|Patricia|Jennifer|Linda|Elizabeth|Barbara|Susan|Jessica|Sarah|Karen|Nancy|Lisa|Betty|Margaret|Sandra|Ashley|Dorothy|Kimberly|Emily|Donna|Michelle|Carol|Amanda|Melissa|Deborah|Stephanie|Rebecca|Laura|Sharon|Cynthia|Kathleen|Amy|Shirley|Angela|Helen|Anna|Brenda|Pamela|Nicole|Emma|Samantha|Katherine|Christine|Rachel|Catherine|Virginia|Julia|Grace";
		/// <summary>
		/// Last names, separated by '|'.
		/// </summary>
		private const string LAST_NAMES = "Smith|Johnson|Williams|Brown|Jones|Miller|Davis|Wilson|Anderson|Taylor|Thomas|Moore|Martin|Jackson|Thompson|White|Harris|Clark|Lewis|Robinson|Walker|Young|Allen|King|Wright|Scott|Hill|Green|Adams|Baker|Nelson|Carter|Mitchell|Roberts|Turner|Phillips|Campbell|Parker|Evans|Edwards|Collins|Stewart|Morris|Murphy|Cook|Rogers|Morgan|Cooper|Peterson|Reed|Bailey|Bell|Howard|Ward|Cox|Richardson|Wood|Watson|Brooks|Bennett|Gray|Hughes";

		/// <summary>
		/// Male first names.
		/// </summary>
		private UniqueStringCollection m_MaleFirst;
		/// <summary>
		/// Female first names.
		/// </summary>
		private UniqueStringCollection m_FemaleFirst;
		/// <summary>
		/// Last names.
		/// </summary>
		private UniqueStringCollection m_Last;
	}
}
