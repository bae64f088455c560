/*
 * Drives server-side persistence end to end against a SQLite-backed database kept in a temporary
 * folder. The one-time setup points an environment variable at a fresh folder and registers a
 * server-side type library for the Stored namespace with its connection settings. Teardown clears
 * the variable and deletes the folder. Each test persists objects and then resets the
 * ObjectDatabase cache. It restores the object by primary key through a Context bound to the same
 * library and checks the values read back.
 */
using System;
using System.IO;
using NUnit.Framework;
using CoreData.Net2.Tests.Stored;

namespace CoreData.Net2.Tests
{
    /// <summary>
    /// Job 3: server-side persistence through the generated T-SQL tables and stored procedures,
    /// run by the SqlClient stand-in (SQLite) in a fresh folder.
    /// </summary>
    [TestFixture]
    public class PersistenceTests
    {
        string _folder;
        TestTypeLibrary _library;

        [OneTimeSetUp]
        public void AddServerLibrary()
        {
            // A GUID in the folder name gives each run its own empty folder.
            _folder = Path.Combine(Path.GetTempPath(), "cdn2-sql-" + Guid.NewGuid().ToString("N"));
            // Set before anything persists, so it is in place for the first database access of the
            // fixture.
            Environment.SetEnvironmentVariable("SQLCLIENT_STANDIN_DIR", _folder);
            _library = new TestTypeLibrary("CoreData.Net2.Tests.Stored");
            _library.IsTypeServerSide = true;
            _library.Server = "127.0.0.1";
            _library.DatabaseName = "CoreDataTest";
            _library.UserName = "coredata";
            _library.Password = "coredata";
            CDObject.AddTypeLibrary(_library);
        }

        [OneTimeTearDown]
        public void RemoveFolder()
        {
            // The variable is cleared before the folder goes, so nothing later in the process is
            // pointed at a removed folder.
            Environment.SetEnvironmentVariable("SQLCLIENT_STANDIN_DIR", null);
            Directory.Delete(_folder, true);
        }

        [Test]
        public void ObjectPersistsReadsBackAndIsDestroyed()
        {
            Part part = new Part();
            part.name.value = "gear";
            part.count.value = 12;
            part.weight.value = 0.75;
            part.active.value = true;
            Piece tooth = new Piece();
            tooth.label.value = "tooth";
            Piece hub = new Piece();
            hub.label.value = "hub";
            part.pieces.addObject(tooth);
            part.pieces.addObject(hub);

            // persist on a new object inserts it together with its two list entries; the key it
            // was given is read right after.
            part.persist();
            int pk = part.pk;
            Assert.IsTrue(part.IsSuccessfulRead, "insert");
            // A positive pk is the sign the insert assigned a key.
            Assert.Greater(pk, 0);

            // The cache is reset before each restore, so what is checked is what was read from
            // storage, not the instance this test still holds.
            ObjectDatabase.ResetCache();
            Context context = new Context();
            context.ContextTypeLibrary = _library;
            Part read = (Part)ObjectUser.RestoreFromCache(context, typeof(Part), pk);

            Assert.IsTrue(read.IsSuccessfulRead, "read");
            Assert.AreEqual("gear", read.name.value);
            Assert.AreEqual(12, read.count.value);
            Assert.AreEqual(0.75, read.weight.value);
            Assert.IsTrue(read.active.value);
            Assert.AreEqual(2, read.pieces.count);
            // The pieces must come back in the order they were added: tooth at 0, hub at 1.
            Assert.AreEqual("tooth", ((Piece)read.pieces[0]).label.value);
            Assert.AreEqual("hub", ((Piece)read.pieces[1]).label.value);

            read.destroy();
            ObjectDatabase.ResetCache();
            // After destroy, the same pk must still give back an object, not null (the property
            // access below would throw), whose IsSuccessfulRead is false.
            Part gone = (Part)ObjectUser.RestoreFromCache(context, typeof(Part), pk);
            Assert.IsFalse(gone.IsSuccessfulRead, "destroyed");
        }

        [Test]
        public void ObjectWithAChildObjectPersistsUpdatesAndReadsBack()
        {
            Crate crate = new Crate();
            crate.name.value = "box";
            crate.size.value = 4;
            crate.persist();
            Assert.IsTrue(crate.IsSuccessfulRead, "insert");

            crate.size.value = 9;
            // The second persist acts on an object that already has a pk, so it updates: size goes
            // from 4 to 9 and the read-back must show 9 with the name unchanged.
            crate.persist();
            Assert.IsTrue(crate.IsSuccessfulRead, "update");

            ObjectDatabase.ResetCache();
            Context context = new Context();
            context.ContextTypeLibrary = _library;
            Crate read = (Crate)ObjectUser.RestoreFromCache(context, typeof(Crate), crate.pk);
            Assert.IsTrue(read.IsSuccessfulRead, "read");
            Assert.AreEqual("box", read.name.value);
            Assert.AreEqual(9, read.size.value);
        }
    }
}
