using System.ComponentModel;

namespace SelvaLix.Code
{
	/// <summary>
	/// One value that several controls bind to, so that changing it in one shows in the others.
	/// </summary>
	public class BindingData : INotifyPropertyChanged, IEditableObject
	{
		private int value;

		public event PropertyChangedEventHandler PropertyChanged;

		public int Value
		{
			get { return value; }
			set
			{
				if (this.value != value)
				{
					this.value = value;
					PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
				}
			}
		}

		// Nothing to keep or undo; being editable makes Mono's binding pass a change on to the other
		// controls, as .NET does for any item.
		public void BeginEdit() { }
		public void EndEdit() { }
		public void CancelEdit() { }
	}
}
