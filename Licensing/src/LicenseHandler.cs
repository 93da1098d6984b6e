/*
 * Derives license keys tied to the current drive and checks a supplied key against them. The
 * constructor reads, through WMI, the volume serial of the drive holding the working directory and
 * stores its MD5 hash as Base64. Each tier key is the MD5 of a fixed prefix, that hash, the
 * lower-cased name and email, and the tier name. CompareVersion regenerates the Pro, Plus and Lite
 * keys in that order and returns the first tier whose key matches, and an NUnit fixture exercises
 * these methods.
 */
using System;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using NUnit.Framework;

namespace Licensing
{
	/// <summary>
	/// Unlicensed is the result when no tier key matches.
	/// </summary>
	public enum version {Unlicensed,Lite,Plus,Pro};

	public class LicenseHandler
	{
		private static Encoding fileEncoding = new UTF8Encoding();
		private string serial;
		private MD5 md5 = new MD5CryptoServiceProvider ();
	
		public LicenseHandler()
		{
			serial = getSerial ();
		}

		public string getSerial()
		{
			// GetPathRoot gives a root such as "C:\", and removing the backslash leaves "C:", the
			// DeviceID form this WMI object path uses.
			string key = @"win32_logicaldisk.deviceid=""" + Path.GetPathRoot(Directory.GetCurrentDirectory ()).Replace ("\\","") + @"""";
			ManagementObject RemoteDisk = new ManagementObject (key);                
			RemoteDisk.Get ();

			string Serial = RemoteDisk["VolumeSerialNumber"].ToString ();
			// The serial is hashed before use, so the stored value is the 24-character Base64 form
			// of a 16-byte digest.
			string hash = Convert.ToBase64String(md5.ComputeHash(fileEncoding.GetBytes (Serial)));
			return hash;
		}
	
		public string genKey(string serialNo, string rName, string EmailAddress, string version)
		{
			// Name and email are lower-cased, so "Bob" and "bob" give the same key, while the
			// serial and tier are used as given.
			string string2 = "SALT_PLACEHOLDER" + serialNo + rName.ToLower () + EmailAddress.ToLower () + version;
			string b64string = Convert.ToBase64String( md5.ComputeHash( fileEncoding.GetBytes (string2)));
			return b64string;
		}

		public string genDayKey()
		{
			// The key is built from the current local day, year, month and weekday, so its value
			// changes at each local midnight.
			string string2 = "SALT_PLACEHOLDER" + DateTime.Now.Day + DateTime.Now.Year.ToString () + DateTime.Now.Month.ToString () + DateTime.Now.DayOfWeek;
			return Convert.ToBase64String(md5.ComputeHash( fileEncoding.GetBytes (string2)));
		}

		public string genKeyLite(string rName, string EmailAddress)
		{
			return genKey (serial, rName, EmailAddress, "Lite");
		}
	
		public string genKeyPlus(string rName, string EmailAddress)
		{
			return genKey (serial, rName, EmailAddress, "Plus");
		}
	
		public string genKeyPro(string rName, string EmailAddress)
		{
			return genKey (serial, rName, EmailAddress, "Pro");
		}

		/// <summary>
		/// Comparison is exact and ordinal, and a key matching no tier costs three hash
		/// computations before Unlicensed is returned.
		/// </summary>
		public version CompareVersion(string rName, string EmailAddress,string testKey)
		{
			if (testKey == genKeyPro (rName, EmailAddress))
				return version.Pro;
			else if (testKey == genKeyPlus (rName, EmailAddress))
				return version.Plus;
			else if (testKey == genKeyLite (rName, EmailAddress))
				return version.Lite;
			else
				return version.Unlicensed;
		}
	}

	[TestFixture]
	public class LicenseTestingClass
	{
		private LicenseHandler myLic = new LicenseHandler ();
		private string lic;
		private string name;
		private string email;

		[SetUp]
		public void MySetup()
		{
			lic = myLic.getSerial ();
			name = "bob";
			email = "email@email.example";
		}

		[TearDown]
		public void MyTeardown()
		{ }

		[Test]
		public void TestSerial()
		{
			Assert.IsNotNull (myLic,"Null Serial");
			// This assertion passes only on a volume whose serial hashes to this value.
			Assert.AreEqual ("t+wz23phgt2nggv6ljjLdg==", lic);
		}

		[Test]
		public void TestAll()
		{
			string iLite = myLic.genKey(lic, name, email, "Lite");
			string iPlus = myLic.genKey(lic, name, email, "Plus");
			string iPro = myLic.genKey(lic, name, email, "Pro");

			Assert.AreEqual (iLite, myLic.genKeyLite ("bob", "email@email.example"));
			Assert.AreEqual (iPlus, myLic.genKeyPlus ("bob", "email@email.example"));
			Assert.AreEqual (iPro, myLic.genKeyPro ("bob", "email@email.example"));
		}

		[Test]
		public void TestVersions()
		{
			Assert.AreEqual (version.Plus,myLic.CompareVersion (name, email, myLic.genKey (myLic.getSerial (), "bob", "email@email.example", "Plus")));
		}

		[Test]
		public void Test()
		{
			// This test uses a fixed serial hash instead of this machine's and checks only that a
			// key comes back.
			string lic = "qXSCMiywEsmZIecD2rXj7Q==";
			string key=myLic.genKey(lic,name,email,"Plus");
			Assert.IsNotNull (key);;
		}

	}
}
