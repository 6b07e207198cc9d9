/*
 * Checks that PrivilegesException keeps the given exception as InnerException and gives its own
 * fixed message. It shows one message box captioned Save while it is built.
 */
using System;
using BrabeRen.CustomExceptions;
using NUnit.Framework;

namespace BrabeRen.Tests
{
    public class ExceptionTests
    {
        [Test]
        public void PrivilegesExceptionKeepsTheFailedSaveAsItsCause()
        {
            Exception cause = new InvalidOperationException("Operation must use an updateable query.");
            PrivilegesException wrapped = null;
            Assert.AreEqual(new[] { "Save" }, MessageBoxes.Closed(() => wrapped = new PrivilegesException(cause)));
            Assert.AreSame(cause, wrapped.InnerException);
            Assert.AreEqual("An error occurred while saving changes to the database.", wrapped.Message);
        }
    }
}
