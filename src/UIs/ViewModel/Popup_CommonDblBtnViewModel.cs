/*
 * Holds the texts for a two-button popup: a title, a subtitle and a message, all set once by the
 * constructor. Setting Title or SubTitle also sets its visibility flag, which is true only for a
 * non-null, non-empty string, so a popup built with an empty subtitle hides that line.
 */
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;

namespace EVTELIN.UIs.ViewModel
{
	public class Popup_CommonDblBtnViewModel : ViewModelBase
	{
		public Popup_CommonDblBtnViewModel(string title, string subTitle, string messageText)
		{
			Title = title;
			SubTitle = subTitle;
			MessageText = messageText;
		}

		private string _Title;
		public string Title
		{
			get => _Title;
			set
			{
				_Title = value;
				TitleVisible = !string.IsNullOrEmpty(value);
				OnPropertyChanged("Title");
			}
		}

		private string _MessageText;
		public string MessageText
		{
			get => _MessageText;
			set
			{
				_MessageText = value;
				OnPropertyChanged("MessageText");
			}
		}

		private string _SubTitle;
		public string SubTitle
		{
			get => _SubTitle;
			set
			{
				_SubTitle = value;
				SubtitleVisible = !string.IsNullOrEmpty(value);
				OnPropertyChanged("SubTitle");
			}
		}

		/// <summary>
		/// Overwritten by the Title setter on every change, so a value set here lasts only until
		/// the next title is assigned.
		/// </summary>
		private bool _TitleVisible;
		public bool TitleVisible
		{
			get => _TitleVisible;
			set
			{
				_TitleVisible = value;
				OnPropertyChanged("TitleVisible");
			}
		}

		private bool _SubtitleVisible;
		public bool SubtitleVisible
		{
			get => _SubtitleVisible;
			set
			{
				_SubtitleVisible = value;
				OnPropertyChanged("SubtitleVisible");
			}
		}
	}
}
