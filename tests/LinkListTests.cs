/*
 * Tests DBHelper's link list storage. Each test connects to a new database in its own random
 * temporary folder, set as Application.persistentDataPath, and checks that connecting creates
 * BelnenorDB.db.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LinkListTests
{
	static DBHelper Connected()
	{
		Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		DBHelper db = new DBHelper();
		Assert.Equal("connected", db.connectDB());
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "BelnenorDB.db")));
		return db;
	}

	[Fact]
	public void RowsAreAddedListedCountedAndDeleted()
	{
		DBHelper db = Connected();
		db.addLinkInfoToList("Rex facts", "http://example.org/rex", "http://example.org/rex.png");
		// A null icon URL is read back as an empty string.
		db.addLinkInfoToList("Arena", "http://example.org/arena", null);

		var links = db.getLinkList();
		Assert.Equal(new[] { "Rex facts", "Arena" }, links.Select(l => l.getName()));
		Assert.Equal(new[] { "http://example.org/rex", "http://example.org/arena" }, links.Select(l => l.getUrl()));
		Assert.Equal(new[] { "http://example.org/rex.png", "" }, links.Select(l => l.getIconUrl()));
		Assert.Equal(2, db.rowCheck());

		// Deleting from an unknown table name leaves both rows in place.
		db.deleteRows("Missing");
		Assert.Equal(2, db.rowCheck());
		db.deleteRows("LinkList");
		Assert.Equal(0, db.rowCheck());
		db.closeDB();
	}

	[Fact]
	public void CloseRightAfterConnectCloses()
	{
		Connected().closeDB();
	}
}
