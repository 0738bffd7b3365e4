#pragma warning disable 1591

namespace Mini_CSharp_Pro
{
	/// <summary>
	///  Resources
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
		}
		
		public partial class Attribute
		{
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int Icon = 2130837504;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f050012
			public const int btnCodeTextSize = 2131034130;
			
			// aapt resource value: 0x7f050019
			public const int btnCompile = 2131034137;
			
			// aapt resource value: 0x7f050002
			public const int btnContinue = 2131034114;
			
			// aapt resource value: 0x7f05000e
			public const int btnCopyCode = 2131034126;
			
			// aapt resource value: 0x7f050004
			public const int btnEmptyTemplate = 2131034116;
			
			// aapt resource value: 0x7f050013
			public const int btnIndentCode = 2131034131;
			
			// aapt resource value: 0x7f05000d
			public const int btnMailCode = 2131034125;
			
			// aapt resource value: 0x7f050003
			public const int btnOpenSavedprogram = 2131034115;
			
			// aapt resource value: 0x7f05000f
			public const int btnPasteCode = 2131034127;
			
			// aapt resource value: 0x7f05001b
			public const int btnRepairCode = 2131034139;
			
			// aapt resource value: 0x7f05000c
			public const int btnSaveCode = 2131034124;
			
			// aapt resource value: 0x7f050014
			public const int btnSyntaxHighLightCode = 2131034132;
			
			// aapt resource value: 0x7f050016
			public const int editCode = 2131034134;
			
			// aapt resource value: 0x7f050018
			public const int editEvaluate = 2131034136;
			
			// aapt resource value: 0x7f050009
			public const int editProjectName = 2131034121;
			
			// aapt resource value: 0x7f050011
			public const int layoutOtherButtons = 2131034129;
			
			// aapt resource value: 0x7f050007
			public const int layoutProjectName = 2131034119;
			
			// aapt resource value: 0x7f05000b
			public const int layoutSaveButtons = 2131034123;
			
			// aapt resource value: 0x7f050006
			public const int listCodeRecipes = 2131034118;
			
			// aapt resource value: 0x7f05001a
			public const int listSaveFiles = 2131034138;
			
			// aapt resource value: 0x7f050015
			public const int textCode = 2131034133;
			
			// aapt resource value: 0x7f050005
			public const int textCodeRecipes = 2131034117;
			
			// aapt resource value: 0x7f050017
			public const int textExpression = 2131034135;
			
			// aapt resource value: 0x7f050001
			public const int textMiniCsharpSubTitle = 2131034113;
			
			// aapt resource value: 0x7f050000
			public const int textMiniCsharpTitle = 2131034112;
			
			// aapt resource value: 0x7f050010
			public const int textOtherbuttons = 2131034128;
			
			// aapt resource value: 0x7f050008
			public const int textProjectName = 2131034120;
			
			// aapt resource value: 0x7f05000a
			public const int textSavebuttons = 2131034122;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int Intro = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int Main = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int SaveFiles = 2130903042;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f040001
			public const int ApplicationName = 2130968577;
			
			// aapt resource value: 0x7f040000
			public const int Hello = 2130968576;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
