/*
 * Checks that Encryptor round-trips a SaveRecord and gives null for a different key or a damaged
 * byte. It also checks that the JSON extensions round-trip a Hashtable, write a dictionary as an
 * object and read nested arrays, giving null for text of the wrong shape or not JSON.
 */
using System.Collections;
using System.Collections.Generic;
using Xunit;

public class SaveRecord
{
	public string Name;
	public int Crystals;
}

public class DataTests
{
	static readonly byte[] Key = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };
	static readonly byte[] Iv = { 16, 15, 14, 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 };

	[Fact]
	public void SaveCipherRoundTripsAndRefusesWrongKeyOrDamage()
	{
		Encryptor encryptor = new Encryptor(Key, Iv);
		byte[] sealedRecord = encryptor.Encrypt(new SaveRecord { Name = "muck", Crystals = 42 });

		SaveRecord back = encryptor.Decrypt<SaveRecord>(sealedRecord);
		Assert.Equal("muck", back.Name);
		Assert.Equal(42, back.Crystals);

		byte[] otherKey = (byte[])Key.Clone();
		otherKey[0] = 99;
		Assert.Null(new Encryptor(otherKey, Iv).Decrypt<SaveRecord>(sealedRecord));

		// The XOR changes the last byte in place, so the same array now holds damaged data.
		sealedRecord[sealedRecord.Length - 1] ^= 0x5A;
		Assert.Null(encryptor.Decrypt<SaveRecord>(sealedRecord));
	}

	[Fact]
	public void JsonHelpersEncodeAndDecode()
	{
		Hashtable table = new Hashtable();
		table["level"] = 3;
		table["name"] = "lab";
		Hashtable decoded = table.toJson().hashtableFromJson();
		// The integer 3 comes back as the double 3.0.
		Assert.Equal(3.0, decoded["level"]);
		Assert.Equal("lab", decoded["name"]);

		Assert.Equal("{\"a\":\"b\"}", new Dictionary<string, string> { { "a", "b" } }.toJson());

		ArrayList list = "[1, \"two\", [true]]".arrayListFromJson();
		Assert.Equal(3, list.Count);
		Assert.Equal("two", list[1]);
		Assert.Equal(true, ((ArrayList)list[2])[0]);

		Assert.Null("[1]".hashtableFromJson());
		Assert.Null("{\"a\":1}".arrayListFromJson());
		Assert.Null("not json".hashtableFromJson());
	}
}
