/*
 * Holds a rule's text, an optional compiled regex and a comparison parameter, and tells listeners
 * when the rule's state changes.
 */
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TORRELIN.Data.Models
{
	public class Rule : INotifyPropertyChanged
	{
		private RuleState ruleState;
		public string RuleText { get; set; }
		public Regex RegexPattern { get; set; }
		public bool IsRegex { get; set; }
		public string CompareParam { get; set; }
		public RuleState RuleState
		{
			get => ruleState;
			// Only this setter raises PropertyChanged, so changes to the other properties reach no
			// listener.
			set { ruleState = value; NotifyPropertyChanged("RuleState");
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void NotifyPropertyChanged([CallerMemberName] string propertyName = "") =>
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
