#!/usr/bin/env bash
# Starts or stops an ASP.NET app folder (WebForms or MVC) in its web host on 127.0.0.1:
#   scripts/webhost.sh start|stop APPDIR PORT VDIR
# nginx listens on PORT and passes every request to fastcgi-mono-server4 on tcp PORT+1, which
# serves APPDIR under the virtual directory VDIR. Their config, process ids and logs are kept in
# ${TMPDIR:-/tmp}/webhost-PORT.
set -euo pipefail
[ $# -eq 4 ] || { echo "usage: $0 start|stop APPDIR PORT VDIR" >&2; exit 2; }
app=$(cd "$2" && pwd) port=$3 vdir=/${4#/}
fport=$((port + 1))
state=${TMPDIR:-/tmp}/webhost-$port

case $1 in
start)
  mkdir -p "$state"
  cat > "$state/nginx.conf" <<CONF
pid $state/nginx.pid;
error_log $state/nginx-error.log;
events {}
http {
  access_log $state/nginx-access.log;
  client_body_temp_path $state/client_body;
  fastcgi_temp_path $state/fastcgi_temp;
  proxy_temp_path $state/proxy_temp;
  uwsgi_temp_path $state/uwsgi_temp;
  scgi_temp_path $state/scgi_temp;
  server {
    listen 127.0.0.1:$port;
    # Hidden as IIS hides them: the app's assemblies, build files and data.
    location ~* ^${vdir%/}/(bin|obj|app_data)/ { return 404; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$fport;
    }
  }
}
CONF
  export MONO_IOMAP=all MONO_URI_DOTNETRELATIVEORABSOLUTE=true
  fastcgi-mono-server4 "/applications=$vdir:$app" "/socket=tcp:127.0.0.1:$fport" \
    < /dev/null > "$state/fastcgi.log" 2>&1 &
  echo $! > "$state/fastcgi.pid"
  nginx -p "$state" -c "$state/nginx.conf"
  # Ready once the app answers through nginx (the first request starts it); a 502 is retried:
  # under load Mono's fastcgi server sometimes drops a first request that ends in a redirect.
  for _ in $(seq 150); do
    status=$( (exec 3<> "/dev/tcp/127.0.0.1/$port" && printf 'GET %s/ HTTP/1.0\r\n\r\n' "${vdir%/}" >&3 &&
               head -c 12 <&3) 2> /dev/null || true)
    case $status in HTTP/1.?\ 502 | "") sleep 0.2 ;; *) exit 0 ;; esac
  done
  echo "$app did not answer on port $port; see $state/fastcgi.log" >&2
  exit 1
  ;;
stop)
  # nginx (fast shutdown) and the fastcgi server, each waited for so that the ports are free.
  for pidfile in "$state/nginx.pid" "$state/fastcgi.pid"; do
    [ -f "$pidfile" ] || continue
    pid=$(cat "$pidfile")
    kill "$pid" 2> /dev/null || true
    while kill -0 "$pid" 2> /dev/null; do sleep 0.2; done
    rm -f "$pidfile"
  done
  ;;
*)
  echo "usage: $0 start|stop APPDIR PORT VDIR" >&2; exit 2
  ;;
esac
