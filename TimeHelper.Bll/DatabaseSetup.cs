/*
 * Runs once before any test in the assembly, deploying the database project and then generating
 * its data.
 */
namespace TimeHelper.Bll
{
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using Microsoft.VisualStudio.TeamSystem.Data.UnitTesting;

    [TestClass()]
    public class DatabaseSetup
    {
        [AssemblyInitialize()]
        public static void IntializeAssembly(TestContext ctx)
        {
            DatabaseTestClass.TestService.DeployDatabaseProject();
            DatabaseTestClass.TestService.GenerateData();
        }


    }
}
