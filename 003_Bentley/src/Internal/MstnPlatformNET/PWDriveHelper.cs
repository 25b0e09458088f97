using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Http;

namespace Bentley.Internal.MstnPlatformNET
{
/// <summary>
/// Calculates a secured Derivative identifier based on assembly name and MDL taskID.<br>
/// 
/// </summary>
/// <group>Miscellaneous Global Functions</group>
    internal class DerivativeSecurity
    {
        /// <summary>
        /// Hash encode the assembly name and MDL task ID using MD5 hash.<br>
        /// The resulting hash is used as identifier of the derivative.
        /// </summary>
        /// <param name="assemblyRootName">.NET assembly name ie. "LogisticsMigrator", not the file name. </param>
        /// <param name="mdlTaskID">3 character string identifying the derivative. You can find the ID in *.ma file. </param>
        /// <returns>Returns the hash encoded string used as the derivative identifier for the file. </returns>
        public static string FoldAssemblyNameAndMdlTaskID(string assemblyRootName, string mdlTaskID)
        {
            return Bentley.General.Hash.FileSystemSafeMD5String(string.Format("{0},{1}", assemblyRootName, mdlTaskID).ToUpper(System.Globalization.CultureInfo.InvariantCulture));
        }
    }

/// <summary>
/// Helper class to return file path from PW Drive.
/// </summary>
/// <group> pw helper </group>
	public class PWDriveHelper
    {
        private static PWDriveHelper _PWDriveHelperInstance = null;
        private HttpClient m_client;

        /// <summary>
        /// Gets the PWDriveHelper singleton instance.
        /// </summary>
        public static PWDriveHelper PWDriveHelperInstance
        {
            get
            {
                if (PWDriveHelper._PWDriveHelperInstance == null)  // ensure singleton
                {
                    PWDriveHelper._PWDriveHelperInstance = new PWDriveHelper();
                }
                return PWDriveHelper._PWDriveHelperInstance; 
            }
        }

        private PWDriveHelper()
        {
            var baseUrl = GetBaseUrl();
            m_client = new HttpClient();
            m_client.BaseAddress = baseUrl;
            m_client.Timeout = TimeSpan.FromSeconds(10);
        }

        private string GetRequest(string subUrl)
        {
            if (m_client == null) throw new Exception("Client not initialized, possibly server is not running");

            // Get data response
            HttpResponseMessage response = m_client.GetAsync(subUrl).Result;

            // Analyze response
            if (response == null) {
                throw new Exception("Failed to get async result");
            }

            var content = response.Content.ReadAsStringAsync().Result;
            var invalidString = "{\"error\":";
            if (content.StartsWith(invalidString, StringComparison.Ordinal))
            {
                throw new Exception(content);
            }

            return content;
        }

        private string PostRequest(string subUrl, Dictionary<string, string> dictionary)
        {
            if (m_client == null) throw new Exception("Client not initialized, possibly server is not running");
            //// HTTPClient is intended to be instantiated once and re-used throughout the life of an application. 
            //// HttpClient instances being disposed of while requests are still outstanding. In other words, it is best to use HttpClient in a shared way.
            HttpContent postContent = new StringContent(JsonConvert.SerializeObject(dictionary), Encoding.UTF8, "application/json");

            // Get data response
            HttpResponseMessage response = m_client.PostAsync(subUrl, postContent).Result;

            // Analyze response
            if (response == null) {
                throw new Exception("Failed to get async result");
            }

            var content = response.Content.ReadAsStringAsync().Result;
            var invalidString = "{\"error\":";
            if (content.StartsWith(invalidString, StringComparison.Ordinal))
            {
                throw new Exception(content);
            }

            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(response.ReasonPhrase);
            }

            return content;
        }


        /// <summary>
        /// Retrieves the base URL, which contains the root of the endpoint.
        /// </summary>
        /// <returns>URL of endpoint Ex. http://localhost:1234/ </returns>
        public Uri GetBaseUrl()
        {
            RegistryKey pwDriveSettings = Registry.CurrentUser.OpenSubKey("Software\\Bentley\\ProjectWise Drive");

            if (pwDriveSettings == null)
                return null;

            var url = pwDriveSettings.GetValue("APIEndpoint") == null ? string.Empty : pwDriveSettings.GetValue("APIEndpoint").ToString();

            if (url != string.Empty)
            {
                pwDriveSettings.Close();
                return new Uri(url);
            }

            pwDriveSettings.Close();
            return null;
        }

        /// <summary>
        /// Retrieves a list of syched projects to PW Drive
        /// </summary>
        /// <param name="onlyLocalSync"> True for returning only synched projects that are allow LiveSync usage. False for the complete list of synched projects</param>
        /// <returns>PWDriveHelper.ProjectInfo</returns>
        public IList<ProjectInfo> GetSynchedProjects(bool onlyLocalSync)
        {
            try
            {
                var projectList = new List<ProjectInfo>();
                string response = null;
                if (onlyLocalSync)
                {
                    // Create a request with required json body
                    var dict = new Dictionary<string, string>();
                    dict.Add("usageContext", "LiveSync");
                    response = PostRequest("v1/syncedProjects", dict);
                }
                else
                {
                    response = GetRequest("v1/syncedProjects");
                }

                if (response != null)
                {
                    var jsonObject = JArray.Parse(response);

                    foreach (JObject item in jsonObject)
                    {
                        foreach (JObject proj in item["projects"])
                        {
                            var projectName = proj["name"].ToString();
                            var projectPath = proj["localPath"].ToString();
                            var iTwinId = proj["iTwinId"].ToString();
                            projectList.Add(new ProjectInfo(projectName, projectPath, iTwinId));
                        }
                    }
                    
                    return projectList;
                }
            }
            catch (Exception e) { }
            return null;
        }

        /// <summary>
        /// Publshes a file to a project in the PW Drive
        /// </summary>
        /// <param name="path">The path of the file on the local sync folder</param>
        /// <returns>Document id if success, null if failure</returns>
        public string PublishFileToProject(string path)
        {
            try
            {
                // Send request to PW Drive Web Service and recieve json response
                // Create a request with required json body
                var dict = new Dictionary<string, string>();
                dict.Add("localPath", path);

                var response = PostRequest("v1/publishFile", dict);

                if (response != null)
                {
                    var jsonObject = JObject.Parse(response);
                    return jsonObject["documentId"].ToString();
                }
            }
            catch (Exception e) { }
            return null;
        }

        /// <summary>
        /// Contains info about a project
        /// </summary>
        public class ProjectInfo
        {
            /// <summary>
            /// The name of the project
            /// </summary>
            public string ProjectName;

            /// <summary>
            /// The path of the project on the local sync folder
            /// </summary>
            public string ProjectPath;

            /// <summary>
            /// The iTwin id the project lives in.
            /// </summary>
            public string ProjectiTwinId;

            /// <summary>
            /// Constructor for ProjectInfo
            /// </summary>
            /// <param name="name"> Project name </param>
            /// <param name="path"> Project path </param>
            /// <param name="id"> Project iTwin id</param>
            public ProjectInfo(string name, string path, string id)
            {
                ProjectName = name;
                ProjectPath = path;
                ProjectiTwinId = id;
            }
        }

        /// <summary>
        /// Gets ProjectInfo from a full file path
        /// </summary>
        /// <param name="path"> File path on the local sync folder </param>
        /// <returns> ProjectInfo if success, null if failure</returns>
        public ProjectInfo GetProjectInfoFromFilePath(string path)
        {
            try
            {
                var dict = new Dictionary<string, string>();
                dict.Add("localPath", path);
                dict.Add("usageContext", "LiveSync");
                var response = PostRequest("v1/itemInfo", dict);

                if (response != null)
                {
                    var jsonObject = JObject.Parse(response);
                    var projectJson = jsonObject["project"];
                    var name = projectJson["name"].ToString();
                    var localPath = projectJson["localPath"].ToString();
                    var iTwinId = projectJson["iTwinId"].ToString();

                    return new ProjectInfo(name, localPath, iTwinId);
                }
            }
            catch (Exception e) { }
            return null;
        }

        /// <summary>
        /// Gets the iModel id from a path on the local sync folder
        /// </summary>
        /// <param name="path"> File path on the local sync folder</param>
        /// <returns> iModelId if success, null if failure </returns>
        public string GetIModelFromFilePath(string path)
        {
            try
            {
                var dict = new Dictionary<string, string>();
                dict.Add("localPath", path);
                dict.Add("usageContext", "LiveSync");
                var response = PostRequest("v1/iModelInfo", dict);

                if (response != null)
                {
                    var jsonObject = JObject.Parse(response);
                    return jsonObject["iModelId"].ToString();
                }
            }
            catch (Exception e) { }
            return null;
        }
    }
}
