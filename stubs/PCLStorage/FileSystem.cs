// Stand-in for the PCLStorage package: FileSystem.Current.LocalStorage and the folder and file
// calls that 004_q900 makes, on System.IO. LocalStorage is the folder named by the environment
// variable PCLSTORAGE_ROOT when set, else <local application data>/<entry assembly name>.
// The work is done at once and the returned tasks are already complete (or faulted).
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace PCLStorage
{
    /// <summary>
    /// Only two options here. PCLStorage's CreationCollisionOption also has GenerateUniqueName and
    /// FailIfExists.
    /// </summary>
    public enum CreationCollisionOption
    {
        OpenIfExists,
        ReplaceExisting,
    }

    public enum ExistenceCheckResult
    {
        NotFound,
        FileExists,
        FolderExists,
    }

    /// <summary>
    /// Only reading and writing text here. PCLStorage's IFile also has Name, Path, OpenAsync and
    /// DeleteAsync.
    /// </summary>
    public interface IFile
    {
        Task<string> ReadAllTextAsync();
        Task WriteAllTextAsync(string contents);
    }

    /// <summary>
    /// PCLStorage's IFolder also has Name, Path, GetFolderAsync, GetFilesAsync, GetFoldersAsync and
    /// DeleteAsync, which this stub lacks.
    /// </summary>
    public interface IFolder
    {
        Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option);
        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);
        Task<IFile> GetFileAsync(string name);
        Task<ExistenceCheckResult> CheckExistsAsync(string name);
    }

    public class FileSystem
    {
        public static FileSystem Current { get; } = new FileSystem();

        public IFolder LocalStorage
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("PCLSTORAGE_ROOT");
                if (string.IsNullOrEmpty(root))
                {
                    string app = Assembly.GetEntryAssembly()?.GetName().Name ?? "PCLStorage";
                    root = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), app);
                }
                Directory.CreateDirectory(root);
                return new DiskFolder(root);
            }
        }

        internal static Task<T> Run<T>(Func<T> work)
        {
            try
            {
                return Task.FromResult(work());
            }
            catch (Exception e)
            {
                return Task.FromException<T>(e);
            }
        }
    }

    class DiskFolder : IFolder
    {
        public DiskFolder(string path)
        {
            Path = path;
        }

        public string Path { get; }

        string Child(string name) => System.IO.Path.Combine(Path, name);

        public Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option) => FileSystem.Run<IFolder>(() =>
        {
            string path = Child(desiredName);
            if (option == CreationCollisionOption.ReplaceExisting && Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
            Directory.CreateDirectory(path);
            return new DiskFolder(path);
        });

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option) => FileSystem.Run<IFile>(() =>
        {
            string path = Child(desiredName);
            if (option == CreationCollisionOption.ReplaceExisting || !File.Exists(path))
            {
                File.WriteAllText(path, "");
            }
            return new DiskFile(path);
        });

        public Task<IFile> GetFileAsync(string name) => FileSystem.Run<IFile>(() =>
        {
            string path = Child(name);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("No file " + name + " in " + Path, path);
            }
            return new DiskFile(path);
        });

        public Task<ExistenceCheckResult> CheckExistsAsync(string name) => FileSystem.Run(() =>
        {
            string path = Child(name);
            if (File.Exists(path))
            {
                return ExistenceCheckResult.FileExists;
            }
            return Directory.Exists(path) ? ExistenceCheckResult.FolderExists : ExistenceCheckResult.NotFound;
        });
    }

    class DiskFile : IFile
    {
        public DiskFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Task<string> ReadAllTextAsync() => FileSystem.Run(() => File.ReadAllText(Path));

        public Task WriteAllTextAsync(string contents) => FileSystem.Run(() =>
        {
            File.WriteAllText(Path, contents);
            return true;
        });
    }
}
