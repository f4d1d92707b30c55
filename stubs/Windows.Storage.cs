// Stand-in for WinRT's Windows.Storage, which does not run here: the libraries are the folders
// Pictures, Music and Videos of the home directory, changed with System.IO; tasks end at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IOPath = System.IO.Path;

namespace Windows.Storage {
    public static class KnownFolders {
        public static StorageFolder PicturesLibrary => Library(Environment.SpecialFolder.MyPictures);
        public static StorageFolder MusicLibrary => Library(Environment.SpecialFolder.MyMusic);
        public static StorageFolder VideosLibrary => Library(Environment.SpecialFolder.MyVideos);

        private static StorageFolder Library(Environment.SpecialFolder folder) {
            return new StorageFolder(new DirectoryInfo(Environment.GetFolderPath(folder, Environment.SpecialFolderOption.Create)));
        }
    }

    public interface IStorageItem {
        string Name { get; }
    }

    public sealed class StorageFolder : IStorageItem {
        private readonly DirectoryInfo directory;

        internal StorageFolder(DirectoryInfo directory) {
            this.directory = directory;
        }

        public string Name => directory.Name;
        public string Path => directory.FullName;

        // In order of name, so that a panel's index matches these lists.
        public Task<List<StorageFolder>> GetFoldersAsync() {
            return Task.FromResult(directory.GetDirectories().OrderBy(d => d.Name, StringComparer.Ordinal).Select(d => new StorageFolder(d)).ToList());
        }

        public Task<List<StorageFile>> GetFilesAsync() {
            return Task.FromResult(directory.GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal).Select(f => new StorageFile(f)).ToList());
        }

        public async Task<List<IStorageItem>> GetItemsAsync() {
            return (await GetFoldersAsync()).Concat<IStorageItem>(await GetFilesAsync()).ToList();
        }

        /// <summary>
        /// An existing folder with this name is returned here without error, unlike WinRT, where
        /// CreateFolderAsync with only a name throws when the name is taken.
        /// </summary>
        public Task<StorageFolder> CreateFolderAsync(string desiredName) {
            return Task.FromResult(new StorageFolder(directory.CreateSubdirectory(desiredName)));
        }

        public Task<StorageFile> CreateFileAsync(string desiredName) {
            string path = IOPath.Combine(Path, desiredName);
            File.Open(path, FileMode.CreateNew).Dispose();
            return Task.FromResult(new StorageFile(new FileInfo(path)));
        }
    }

    public sealed class StorageFile : IStorageItem {
        private readonly FileInfo file;

        internal StorageFile(FileInfo file) {
            this.file = file;
        }

        public string Name => file.Name;

        // As in WinRT, a name that is taken is an error.
        public Task<StorageFile> CopyAsync(StorageFolder destinationFolder) {
            return Task.FromResult(new StorageFile(file.CopyTo(IOPath.Combine(destinationFolder.Path, Name))));
        }

        public Task MoveAsync(StorageFolder destinationFolder) {
            file.MoveTo(IOPath.Combine(destinationFolder.Path, Name));
            return Task.CompletedTask;
        }

        public Task DeleteAsync() {
            file.Delete();
            return Task.CompletedTask;
        }
    }
}
