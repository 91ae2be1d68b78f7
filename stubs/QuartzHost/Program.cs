// Stand-in for the program's job server (a Quartz.NET scheduler run as a Windows service, which
// is not in this repository): a console host that runs a Quartz 3.0.7 scheduler with the jobs of
// a Quartz job file and exports it over .NET remoting on this machine, so that JobServerUtil can
// connect to it. It runs no job of the real server; each job only writes a line.
//
//   mono bin/QuartzHost.exe [jobs file] [port]    (defaults: quartz_jobs.xml beside it, 555)
using System;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Quartz;
using Quartz.Impl;
using Quartz.Simpl;
using Quartz.Xml;

namespace QuartzHost
{
    public static class Program
    {
        public const string BindName = "QuartzScheduler";

        static void Main(string[] args)
        {
            string jobsFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "quartz_jobs.xml");
            int port = args.Length > 1 ? int.Parse(args[1]) : 555;

            IScheduler scheduler = Start(jobsFile, port).GetAwaiter().GetResult();
            Console.WriteLine("Scheduler {0} läuft auf tcp://localhost:{1}/{2}", scheduler.SchedulerName, port, BindName);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts a scheduler with the jobs of the given job file, exported over remoting on the
        /// given port of this machine.
        /// </summary>
        public static async Task<IScheduler> Start(string jobsFile, int port)
        {
            NameValueCollection properties = new NameValueCollection();
            properties["quartz.scheduler.instanceName"] = "JobServer";
            properties["quartz.scheduler.exporter.type"] = "Quartz.Simpl.RemotingSchedulerExporter, Quartz";
            properties["quartz.scheduler.exporter.port"] = port.ToString();
            properties["quartz.scheduler.exporter.bindName"] = BindName;
            properties["quartz.scheduler.exporter.channelType"] = "tcp";
            properties["quartz.scheduler.exporter.rejectRemoteRequests"] = "true";

            IScheduler scheduler = await new StdSchedulerFactory(properties).GetScheduler();
            XMLSchedulingDataProcessor processor = new XMLSchedulingDataProcessor(new SimpleTypeLoadHelper());
            await processor.ProcessFileAndScheduleJobs(jobsFile, scheduler);
            await scheduler.Start();
            return scheduler;
        }
    }

    /// <summary>A job of the stand-in host: writes its key and the time it ran.</summary>
    public class LogJob : IJob
    {
        public Task Execute(IJobExecutionContext context)
        {
            Console.WriteLine("{0:s} {1} ausgeführt", DateTime.Now, context.JobDetail.Key);
            return Task.CompletedTask;
        }
    }
}
