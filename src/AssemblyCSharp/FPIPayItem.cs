/*
 * Carries one purchasable pay item as seventeen strings. Each sits behind a public property whose
 * getter returns its private field and whose setter overwrites it with no check or conversion.
 * Fields start null, so anything not yet set reads as null. Amounts such as golds and money are
 * kept as text, and whoever uses them must parse them.
 */
namespace AssemblyCSharp
{
	public class FPIPayItem{
			/// <summary>
			/// Backing fields are only touched by the matching property below; the constructor sets
			/// none of them.
			/// </summary>
			private string channel;
			private string request_url;
			private string callback_url;
			private string confirm_url;
			private string productId;
			private string payway;
			/// <summary>
			/// Golds and stones hold counts as strings, so an empty or non-numeric value is stored
			/// exactly as given.
			/// </summary>
			private string golds;
			private string stones;
			private string plan;
			private string bonusprops;
			private string bonusbank;
			/// <summary>
			/// Omoney, money and rmoney are three separate amount strings; nothing here ties them
			/// together or keeps them consistent.
			/// </summary>
			private string omoney;
			private string money;
			private string rmoney;
			private string name;
			private string icon;
			private string purpose;

		/// <summary>
		/// Empty constructor; callers fill the item through the setters.
		/// </summary>
		public FPIPayItem ()
		{
		}
			public string Channel {
				get {
					return this.channel;
				}
				set {
					this.channel = value;
				}
			}

			public string Request_url {
				get {
					return this.request_url;
				}
				set {
					this.request_url = value;
				}
			}

			public string Callback_url {
				get {
					return this.callback_url;
				}
				set {
					this.callback_url = value;
				}
			}

			public string Confirm_url {
				get {
					return this.confirm_url;
				}
				set {
					this.confirm_url = value;
				}
			}

			public string ProductId {
				get {
					return this.productId;
				}
				set {
					this.productId = value;
				}
			}

			public string Payway {
				get {
					return this.payway;
				}
				set {
					this.payway = value;
				}
			}

			public string Golds {
				get {
					return this.golds;
				}
				set {
					this.golds = value;
				}
			}

			public string Stones {
				get {
					return this.stones;
				}
				set {
					this.stones = value;
				}
			}

			public string Plan {
				get {
					return this.plan;
				}
				set {
					this.plan = value;
				}
			}

			public string Bonusprops {
				get {
					return this.bonusprops;
				}
				set {
					this.bonusprops = value;
				}
			}

			public string Bonusbank {
				get {
					return this.bonusbank;
				}
				set {
					this.bonusbank = value;
				}
			}

			public string Omoney {
				get {
					return this.omoney;
				}
				set {
					this.omoney = value;
				}
			}

			public string Money {
				get {
					return this.money;
				}
				set {
					this.money = value;
				}
			}

			public string Rmoney {
				get {
					return this.rmoney;
				}
				set {
					this.rmoney = value;
				}
			}

			public string Name {
				get {
					return this.name;
				}
				set {
					this.name = value;
				}
			}

			public string Icon {
				get {
					return this.icon;
				}
				set {
					this.icon = value;
				}
			}

			public string Purpose {
				get {
					return this.purpose;
				}
				set {
					this.purpose = value;
				}
			}
	}
}
